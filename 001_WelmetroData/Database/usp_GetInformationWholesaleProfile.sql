SELECT StoreId, StoreName, Address, Phone, Mail, Ruc FROM Stores WHERE StoreId = @StoreId;
