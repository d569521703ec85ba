SELECT pu.PurchaseId, pu.UserId, u.Names, u.LastName, pu.NetAmount, pu.StatusPurchase, pu.ShippingStatus, pu.CreationTime
FROM Purchases pu LEFT JOIN Users u ON u.UserId = pu.UserId WHERE pu.StoreId = @StoreId ORDER BY pu.PurchaseId DESC LIMIT @Size OFFSET (@Number - 1) * @Size;
