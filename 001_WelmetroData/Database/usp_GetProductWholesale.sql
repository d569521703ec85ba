SELECT * FROM Products WHERE WholesaleVisualisable = 1 AND ProductName LIKE '%' || IFNULL(@ProductName, '') || '%' ORDER BY ProductId LIMIT @Size OFFSET (@Number - 1) * @Size;
