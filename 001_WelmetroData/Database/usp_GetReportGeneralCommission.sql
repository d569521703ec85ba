SELECT p.PeriodName, u.UserId, u.Names, u.LastName, c.PatronBonus, c.RetirementBonus, c.RtiBonus, c.ExtraBonus, c.TeamBonus, c.FreedomBonus, c.SchoolBonus, c.MarketingBonus,
  c.PatronBonus + c.RetirementBonus + c.RtiBonus + c.ExtraBonus + c.TeamBonus + c.FreedomBonus + c.SchoolBonus + c.MarketingBonus AS TotalCommission
FROM UserCommission c JOIN Users u ON u.UserId = c.UserId JOIN CommissionPeriods p ON p.CommissionPeriodId = c.CommissionPeriodId
WHERE c.CommissionPeriodId = @CommissionPeriodId ORDER BY u.UserId;
