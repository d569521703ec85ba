SELECT s.StoreId, TOTAL(p.PointsWholesale) AS CommissionWholesale FROM Stores s JOIN CommissionPeriods c ON c.CommissionPeriodId = @CommissionPeriodId
LEFT JOIN Purchases p ON p.StoreId = s.StoreId AND p.StatusPurchase = 'Validada' AND date(p.CreationTime) BETWEEN c.StartDate AND c.EndDate
WHERE s.IsWholesale = 1 GROUP BY s.StoreId;
