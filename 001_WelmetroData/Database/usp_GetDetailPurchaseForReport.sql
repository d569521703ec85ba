SELECT pu.PurchaseId, pu.UserId, u.Names || ' ' || u.LastName AS Names, s.StoreName, pu.NetAmount, pu.StatusPurchase, pu.CreationTime,
pu.ShippingStatus, pr.ProductName, d.Quantity, d.SubtotalNetAmount, d.SubtotalPoints, d.ProductId
FROM Purchases pu JOIN Users u ON u.UserId = pu.UserId JOIN PurchaseDetail d ON d.PurchaseId = pu.PurchaseId
LEFT JOIN Products pr ON pr.ProductId = d.ProductId LEFT JOIN Stores s ON s.StoreId = pu.StoreId
WHERE (IFNULL(@UserId,0) = 0 OR pu.UserId = @UserId) AND (IFNULL(@PurchaseId,0) = 0 OR pu.PurchaseId = @PurchaseId)
AND (IFNULL(@Names,'') = '' OR u.Names || ' ' || u.LastName LIKE '%' || @Names || '%')
AND (IFNULL(@StartDateString,'') = '' OR substr(pu.CreationTime,1,10) >= substr(@StartDateString,7,4)||'-'||substr(@StartDateString,4,2)||'-'||substr(@StartDateString,1,2))
AND (IFNULL(@EndDateString,'') = '' OR substr(pu.CreationTime,1,10) <= substr(@EndDateString,7,4)||'-'||substr(@EndDateString,4,2)||'-'||substr(@EndDateString,1,2))
ORDER BY pu.PurchaseId DESC, d.PurchaseDetailId;
