SELECT StoreId, StoreName, Address, IsWholesale FROM Stores;
