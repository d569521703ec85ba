SELECT p.UserId, p.RealPoints FROM Purchases p JOIN CommissionPeriods c ON c.CommissionPeriodId = @CommissionPeriodId
WHERE p.StatusPurchase = 'Validada' AND date(p.CreationTime) BETWEEN c.StartDate AND c.EndDate;
