SELECT i.StoreInventoryId, i.ProductId, p.ProductName, i.Quantity, i.FreeStock FROM StoreInventory i JOIN Products p ON p.ProductId = i.ProductId
WHERE IFNULL(@StoreId, 0) IN (0, i.StoreId) AND p.ProductName LIKE '%' || IFNULL(@ProductName, '') || '%' ORDER BY i.StoreId, i.ProductId LIMIT @Size OFFSET (@Number - 1) * @Size;
