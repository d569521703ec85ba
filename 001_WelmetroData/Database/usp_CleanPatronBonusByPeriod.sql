UPDATE UserCommission SET PatronBonus = 0 WHERE CommissionPeriodId = @CommissionPeriodId;
DELETE FROM DetailPatronBonus WHERE CommissionId IN (SELECT CommissionId FROM UserCommission WHERE CommissionPeriodId = @CommissionPeriodId);
