SELECT COUNT(*) FROM StoreInventory i JOIN Products p ON p.ProductId = i.ProductId
WHERE IFNULL(@StoreId, 0) IN (0, i.StoreId) AND p.ProductName LIKE '%' || IFNULL(@ProductName, '') || '%';
