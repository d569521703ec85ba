INSERT INTO HistorySchoolBonus (UserId, CommissionPeriodId, RangeId, RulesSchoolBonusId, Amount, CreationTime)
VALUES (@UserId, @CommissionPeriodId, @RangeId, @RulesSchoolBonusId, @Amount, @CreationTime);
