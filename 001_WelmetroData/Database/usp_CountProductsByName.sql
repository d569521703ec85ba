SELECT COUNT(*) FROM Products WHERE Active = 1 AND ProductName LIKE '%' || IFNULL(@Name, '') || '%';
