SELECT StoreId, StoreName, Address, IsWholesale FROM Stores WHERE Active = 1;
