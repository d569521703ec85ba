SELECT COUNT(*) FROM StoreInventory i JOIN Products p ON p.ProductId = i.ProductId
WHERE i.StoreId = @StoreId AND p.ProductName LIKE '%' || IFNULL(@ProductName, '') || '%';
