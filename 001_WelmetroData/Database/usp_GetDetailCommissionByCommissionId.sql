SELECT c.*, u.Names, u.LastName, p.PeriodName FROM UserCommission c JOIN Users u ON u.UserId = c.UserId
JOIN CommissionPeriods p ON p.CommissionPeriodId = c.CommissionPeriodId WHERE c.CommissionId = @CommissionId;
