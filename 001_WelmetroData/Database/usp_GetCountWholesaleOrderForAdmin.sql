SELECT COUNT(*) FROM OrderWholesale o JOIN Stores s ON s.StoreId = o.StoreId
WHERE (IFNULL(@StoreName, '') = '' OR s.StoreName LIKE '%' || @StoreName || '%')
  AND (IFNULL(@StartDateString, '') = '' OR substr(o.CreationTime, 1, 10) >= substr(@StartDateString, 7, 4) || '-' || substr(@StartDateString, 4, 2) || '-' || substr(@StartDateString, 1, 2))
  AND (IFNULL(@EndDateString, '') = '' OR substr(o.CreationTime, 1, 10) <= substr(@EndDateString, 7, 4) || '-' || substr(@EndDateString, 4, 2) || '-' || substr(@EndDateString, 1, 2));
