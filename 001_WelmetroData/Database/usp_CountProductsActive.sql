SELECT COUNT(*) FROM Products WHERE Active = 1;
