SELECT IFNULL(SUM(p.RealPoints), 0) FROM Purchases p JOIN PromotionAmount45 a ON a.PromotionAmountId = @PromotionAmountId
WHERE p.UserId = @UserId AND p.StatusPurchase = 'Validada'
AND datetime(p.CreationTime) BETWEEN datetime(a.StartDatePromotionEvaluation) AND datetime(a.EndDatePromotionEvaluation);
