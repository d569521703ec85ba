SELECT IFNULL(SUM(d.Quantity), 0) FROM Purchases p JOIN PurchaseDetail d ON d.PurchaseId = p.PurchaseId JOIN Products r ON r.ProductId = d.ProductId
JOIN PromotionAmount45Products y ON y.CodeGalletix = r.CodeGalletix JOIN PromotionAmount45 a ON a.PromotionAmountId = @PromotionAmountId
WHERE p.UserId = @UserId AND date(p.CreationTime) BETWEEN date(a.StartDatePromotionRun) AND date(a.EndDatePromotionRun);
