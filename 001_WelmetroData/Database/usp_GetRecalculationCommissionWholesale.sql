SELECT p.StoreId, SUM(p.PointsWholesale) AS CommissionWholesale FROM Purchases p JOIN Stores s ON s.StoreId = p.StoreId AND s.IsWholesale = 1
JOIN CommissionPeriods c ON c.CommissionPeriodId = @CommissionPeriodId
WHERE p.StatusPurchase = 'Validada' AND date(p.CreationTime) BETWEEN c.StartDate AND c.EndDate GROUP BY p.StoreId;
