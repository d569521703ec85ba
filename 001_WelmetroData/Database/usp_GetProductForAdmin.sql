SELECT * FROM Products WHERE IFNULL(@ProductId, 0) IN (0, ProductId) AND ProductName LIKE '%' || IFNULL(@ProductName, '') || '%'
ORDER BY ProductId LIMIT @Size OFFSET (@Number - 1) * @Size;
