SELECT c.CommissionPeriodId, p.PeriodName, c.PatronBonus + c.RetirementBonus + c.RtiBonus + c.ExtraBonus + c.TeamBonus + c.FreedomBonus + c.SchoolBonus + c.MarketingBonus AS TotalCommission
FROM UserCommission c JOIN CommissionPeriods p ON p.CommissionPeriodId = c.CommissionPeriodId WHERE c.UserId = @UserId ORDER BY p.StartDate DESC;
