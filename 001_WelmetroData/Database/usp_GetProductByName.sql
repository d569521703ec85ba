SELECT * FROM Products WHERE Active = 1 AND ProductName LIKE '%' || IFNULL(@Name, '') || '%' ORDER BY ProductId LIMIT @Size OFFSET (@Number - 1) * @Size;
