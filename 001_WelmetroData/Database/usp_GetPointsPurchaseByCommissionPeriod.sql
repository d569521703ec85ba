SELECT IFNULL(SUM(p.RealPoints), 0) FROM Purchases p JOIN CommissionPeriods c ON c.Status = 1 AND date(p.CreationTime) BETWEEN c.StartDate AND c.EndDate
WHERE p.UserId = @UserId AND p.StatusPurchase = 'Validada';
