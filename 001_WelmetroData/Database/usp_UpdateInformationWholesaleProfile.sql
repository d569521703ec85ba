UPDATE Stores SET StoreName = @StoreName, Address = @Address, Phone = @Phone, Mail = @Mail, Ruc = @Ruc WHERE StoreId = @StoreId;
