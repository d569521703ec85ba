SELECT u.UserId, u.TypeDocument, u.Document, u.Names, u.LastName, u.UserName, u.Password, u.Mail, u.Address, u.CountryId, u.DepartmentId, u.ProvinceId,
  u.DistrictId, u.Phone, u.Ubigeo, u.AccountStatus, strftime('%d/%m/%Y', u.BirthDate) BirthDate, u.RecognitionName, u.StoreId, u.PatronId,
  p.Names || ' ' || p.LastName NamePatron, u.PackageId, u.Bank, u.BankAccount, u.InterbankAccount
FROM Users u LEFT JOIN Users p ON p.UserId = u.PatronId WHERE u.UserId = @UserId;
