SELECT COUNT(*) FROM Purchases pu JOIN Users u ON u.UserId = pu.UserId
WHERE (IFNULL(@UserId,0) = 0 OR pu.UserId = @UserId) AND (IFNULL(@PurchaseId,0) = 0 OR pu.PurchaseId = @PurchaseId)
AND (IFNULL(@Names,'') = '' OR u.Names || ' ' || u.LastName LIKE '%' || @Names || '%')
AND (IFNULL(@StartDateString,'') = '' OR substr(pu.CreationTime,1,10) >= substr(@StartDateString,7,4)||'-'||substr(@StartDateString,4,2)||'-'||substr(@StartDateString,1,2))
AND (IFNULL(@EndDateString,'') = '' OR substr(pu.CreationTime,1,10) <= substr(@EndDateString,7,4)||'-'||substr(@EndDateString,4,2)||'-'||substr(@EndDateString,1,2));
