UPDATE Users SET Document = @Document, TypeDocument = @TypeDocument, Names = @Names, LastName = @LastName, Mail = @Mail, Address = @Address,
  CountryId = @CountryId, DepartmentId = @DepartmentId, ProvinceId = @ProvinceId, DistrictId = @DistrictId, Phone = @Phone, Ubigeo = @Ubigeo,
  BirthDate = @BirthDate, ProfilePicture = @ProfilePicture, RecognitionName = @RecognitionName, StoreId = @StoreId, DrawOffCount = @DrawOffCount,
  Bank = @Bank, BankAccount = @BankAccount, InterbankAccount = @InterbankAccount, Ruc = @Ruc, HolderName = @HolderName,
  LastModifierTime = @LastModifierTime, LastModifierUser = @LastModifierUser
WHERE UserId = @UserId;
