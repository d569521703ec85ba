SELECT p.UserId, p.RealPoints, p.PromotionPoints, t.SubTypePurchaseId FROM Purchases p LEFT JOIN TypePurchases t ON t.TypePurchaseId = p.TypePurchaseId
WHERE p.PurchaseId = @PurchaseId;
