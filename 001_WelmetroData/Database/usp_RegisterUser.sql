INSERT INTO Users (Document, TypeDocument, Names, LastName, Password, Mail, Address, CountryId, DepartmentId, ProvinceId, DistrictId, Phone, Ubigeo,
  BirthDate, ProfilePicture, RecognitionName, StoreId, AccountStatus, CreationTime, LastModifierTime, CreationUser, LastModifierUser)
VALUES (@Document, @TypeDocument, @Names, @LastName, @Password, @Mail, @Address, @CountryId, @DepartmentId, @ProvinceId, @DistrictId, @Phone, @Ubigeo,
  @BirthDate, @ProfilePicture, @RecognitionName, @StoreId, @AccountStatus, @CreationTime, @LastModifierTime, @CreationUser, @LastModifierUser);
SELECT last_insert_rowid();
