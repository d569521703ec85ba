SELECT COUNT(*) FROM Products WHERE WholesaleVisualisable = 1 AND ProductName LIKE '%' || IFNULL(@ProductName, '') || '%';
