SELECT * FROM Products WHERE Active = 1 ORDER BY ProductId LIMIT @Size OFFSET (@Number - 1) * @Size;
