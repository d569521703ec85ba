UPDATE UserCommission SET TeamBonus = 0 WHERE CommissionPeriodId = @CommissionPeriodId;
