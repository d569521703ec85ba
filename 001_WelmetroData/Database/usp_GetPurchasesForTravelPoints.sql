SELECT pu.UserId, SUM(pu.RealPoints) AS RealPoints FROM Purchases pu JOIN TypePurchases ty ON ty.TypePurchaseId = pu.TypePurchaseId
JOIN TravelPointsPeriods p ON p.TravelPointsPeriodId = @TravelPointsPeriodId
WHERE ty.SubTypePurchaseId = 3 AND pu.StatusPurchase = 'Validada' AND date(pu.CreationTime) BETWEEN date(p.StartDate) AND date(p.EndDate)
GROUP BY pu.UserId;
