SELECT ProductId, ProductName FROM Products WHERE ProductName LIKE '%' || IFNULL(@ProductName, '') || '%' ORDER BY ProductName;
