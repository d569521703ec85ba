SELECT pu.PurchaseId, strftime('%d/%m/%Y', pu.CreationTime) AS CreationDate, strftime('%H:%M:%S', pu.CreationTime) AS CreationHour,
strftime('%d/%m/%Y', pu.PaymentDate) AS PaymentDate, strftime('%H:%M:%S', pu.PaymentDate) AS PaymentHour, pu.UserId, u.Names, u.LastName,
p.Names || ' ' || p.LastName AS Patron, pu.NetAmount, pu.RealPoints, pu.PromotionPoints, t.Name AS NameTypePurchase, s.StoreName, pu.TypePayment,
pu.StatusPurchase, pu.ShippingStatus, pu.TypePurchaseId, pu.StoreId, d.ImageUrl
FROM Purchases pu JOIN Users u ON u.UserId = pu.UserId
LEFT JOIN UserNetwork un ON un.UserId = u.UserId AND un.NetworkPeriodId IN (SELECT NetworkPeriodId FROM NetworkPeriods WHERE Status = 1)
LEFT JOIN Users p ON p.UserId = IFNULL(un.PatronId, u.PatronId)
LEFT JOIN TypePurchases t ON t.TypePurchaseId = pu.TypePurchaseId LEFT JOIN Stores s ON s.StoreId = pu.StoreId
LEFT JOIN PaymentDeposit d ON d.PurchaseId = pu.PurchaseId
WHERE (IFNULL(@UserId,0) = 0 OR pu.UserId = @UserId) AND (IFNULL(@PurchaseId,0) = 0 OR pu.PurchaseId = @PurchaseId)
AND (IFNULL(@Names,'') = '' OR u.Names || ' ' || u.LastName LIKE '%' || @Names || '%')
AND (IFNULL(@StartDateString,'') = '' OR substr(pu.CreationTime,1,10) >= substr(@StartDateString,7,4)||'-'||substr(@StartDateString,4,2)||'-'||substr(@StartDateString,1,2))
AND (IFNULL(@EndDateString,'') = '' OR substr(pu.CreationTime,1,10) <= substr(@EndDateString,7,4)||'-'||substr(@EndDateString,4,2)||'-'||substr(@EndDateString,1,2))
ORDER BY pu.PurchaseId DESC;
