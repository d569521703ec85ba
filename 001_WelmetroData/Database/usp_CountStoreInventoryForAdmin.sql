SELECT COUNT(*) FROM Stores WHERE StoreName LIKE '%' || IFNULL(@StoreName, '') || '%';
