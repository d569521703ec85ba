SELECT COUNT(*) FROM Products WHERE IFNULL(@ProductId, 0) IN (0, ProductId) AND ProductName LIKE '%' || IFNULL(@ProductName, '') || '%';
