SELECT COUNT(*) FROM Purchases WHERE StoreId = @StoreId;
