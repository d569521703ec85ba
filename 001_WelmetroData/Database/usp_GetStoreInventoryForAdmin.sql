SELECT s.StoreId, s.StoreName, (SELECT COUNT(*) FROM StoreInventory i WHERE i.StoreId = s.StoreId) AS Products FROM Stores s
WHERE s.StoreName LIKE '%' || IFNULL(@StoreName, '') || '%' ORDER BY s.StoreId LIMIT @Size OFFSET (@Number - 1) * @Size;
