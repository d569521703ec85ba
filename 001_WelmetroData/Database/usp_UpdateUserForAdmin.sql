UPDATE Users SET TypeDocument = @TypeDocument, Document = @Document, Names = @Names, LastName = @LastName, UserName = @UserName, Password = @Password,
  Mail = @Mail, Address = @Address, CountryId = @CountryId, DepartmentId = @DepartmentId, ProvinceId = @ProvinceId, DistrictId = @DistrictId,
  Phone = @Phone, Ubigeo = @Ubigeo, AccountStatus = @AccountStatus, BirthDate = @BirthDateTime, RecognitionName = @RecognitionName, StoreId = @StoreId,
  PatronId = @PatronId, PackageId = @PackageId, Bank = @Bank, BankAccount = @BankAccount, InterbankAccount = @InterbankAccount,
  LastModifierTime = @LastModifierTime, LastModifierUser = @LastModifierUser
WHERE UserId = @UserId;
UPDATE UserNetwork SET PatronId = @PatronId WHERE UserId = @UserId AND NetworkPeriodId IN (SELECT NetworkPeriodId FROM NetworkPeriods WHERE Status = 1);
