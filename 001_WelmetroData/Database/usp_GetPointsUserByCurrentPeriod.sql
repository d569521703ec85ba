SELECT IFNULL(SUM(p.RealPoints), 0) FROM Purchases p JOIN NetworkPeriods n ON n.Status = 1 AND date(p.CreationTime) BETWEEN n.StartDate AND n.EndDate
WHERE p.UserId = @UserId AND p.StatusPurchase = 'Validada';
