DELETE FROM HistorySchoolBonus WHERE CommissionPeriodId = @CommissionPeriodId;
UPDATE UserCommission SET SchoolBonus = 0 WHERE CommissionPeriodId = @CommissionPeriodId;
