SELECT p.ProductName, i.Quantity FROM StoreInventory i JOIN Products p ON p.ProductId = i.ProductId WHERE i.StoreId = @StoreId ORDER BY p.ProductName;
