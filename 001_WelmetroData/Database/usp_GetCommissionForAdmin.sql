SELECT c.*, u.Names, u.LastName, p.PeriodName, c.PatronBonus + c.RetirementBonus + c.RtiBonus + c.ExtraBonus + c.TeamBonus + c.FreedomBonus + c.SchoolBonus + c.MarketingBonus AS TotalCommission
FROM UserCommission c JOIN Users u ON u.UserId = c.UserId JOIN CommissionPeriods p ON p.CommissionPeriodId = c.CommissionPeriodId
WHERE (IFNULL(@UserId, 0) = 0 OR c.UserId = @UserId) AND (IFNULL(@CommissionPeriodId, 0) = 0 OR c.CommissionPeriodId = @CommissionPeriodId)
  AND (IFNULL(@Names, '') = '' OR u.Names || ' ' || u.LastName LIKE '%' || @Names || '%')
ORDER BY c.CommissionId DESC LIMIT @Size OFFSET (@Number - 1) * @Size;
