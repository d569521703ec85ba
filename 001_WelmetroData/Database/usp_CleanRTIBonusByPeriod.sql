UPDATE UserCommission SET RtiBonus = 0 WHERE CommissionPeriodId = @CommissionPeriodId;
