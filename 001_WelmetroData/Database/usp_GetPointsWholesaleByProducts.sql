SELECT ProductId, PointsWholesale FROM Products WHERE ',' || @ProductIds || ',' LIKE '%,' || ProductId || ',%';
