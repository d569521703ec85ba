SELECT p.PeriodName, u.UserId, u.Names, u.LastName, IFNULL(un.RealPoints, 0) AS PP, IFNULL(un.GroupPoints, 0) AS VG, u.AccountStatus AS Status, c.PatronBonus, c.RetirementBonus,
  c.RtiBonus, c.ExtraBonus, c.PatronBonus + c.RetirementBonus + c.RtiBonus + c.ExtraBonus + c.TeamBonus + c.FreedomBonus + c.SchoolBonus + c.MarketingBonus AS TotalCommission
FROM UserCommission c JOIN Users u ON u.UserId = c.UserId JOIN CommissionPeriods p ON p.CommissionPeriodId = c.CommissionPeriodId
LEFT JOIN NetworkPeriods n ON p.StartDate BETWEEN n.StartDate AND n.EndDate LEFT JOIN UserNetwork un ON un.UserId = u.UserId AND un.NetworkPeriodId = n.NetworkPeriodId
WHERE c.CommissionPeriodId = @CommissionPeriodId ORDER BY u.UserId;
