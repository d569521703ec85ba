SELECT StoreId, StoreName, Amount FROM Stores WHERE StoreId = @StoreId;
