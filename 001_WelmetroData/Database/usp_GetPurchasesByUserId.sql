SELECT p.PurchaseId, p.CreationTime, p.NetAmount, p.RealPoints, p.Quantity, t.Name NameTypePurchase, p.TypePayment, p.StatusPurchase, p.ShippingStatus
FROM Purchases p LEFT JOIN TypePurchases t ON t.TypePurchaseId = p.TypePurchaseId WHERE p.UserId = @UserId
ORDER BY p.PurchaseId DESC LIMIT @Size OFFSET (@Number - 1) * @Size;
