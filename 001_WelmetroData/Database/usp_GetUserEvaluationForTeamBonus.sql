SELECT un.PatronId AS UserId, u.RangeId, SUM(p.RealPoints) AS Elite FROM Purchases p JOIN CommissionPeriods c ON c.CommissionPeriodId = @CommissionPeriodId
JOIN NetworkPeriods n ON c.StartDate BETWEEN n.StartDate AND n.EndDate JOIN UserNetwork un ON un.UserId = p.UserId AND un.NetworkPeriodId = n.NetworkPeriodId
JOIN Users u ON u.UserId = un.PatronId
WHERE p.StatusPurchase = 'Validada' AND date(p.CreationTime) BETWEEN c.StartDate AND c.EndDate GROUP BY un.PatronId;
