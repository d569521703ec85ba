UPDATE UserCommission SET RetirementBonus = 0 WHERE CommissionPeriodId = @CommissionPeriodId;
DELETE FROM DetailRetirementBonus WHERE CommissionId IN (SELECT CommissionId FROM UserCommission WHERE CommissionPeriodId = @CommissionPeriodId);
