-- RTI (return on investment): each member gets back his package's Discount rate on the real points of his own paid purchases in the period.
UPDATE UserCommission SET RtiBonus = IFNULL((SELECT ROUND(SUM(p.RealPoints * k.Discount), 1) FROM Purchases p JOIN Users u ON u.UserId = p.UserId JOIN Packages k ON k.PackageId = u.PackageId
  JOIN CommissionPeriods c ON c.CommissionPeriodId = UserCommission.CommissionPeriodId
  WHERE p.UserId = UserCommission.UserId AND p.StatusPurchase = 'Validada' AND date(p.CreationTime) BETWEEN c.StartDate AND c.EndDate), 0)
WHERE CommissionPeriodId = @CommissionPeriodId;
