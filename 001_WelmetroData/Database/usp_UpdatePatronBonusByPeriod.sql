UPDATE UserCommission SET PatronBonus = PatronBonus + @PatronBonus WHERE UserId = @UserId AND CommissionPeriodId = @CommissionPeriodId;
INSERT OR IGNORE INTO DetailPatronBonus (CommissionId) SELECT CommissionId FROM UserCommission WHERE UserId = @UserId AND CommissionPeriodId = @CommissionPeriodId;
UPDATE DetailPatronBonus SET Level1 = Level1 + @Level1, Level2 = Level2 + @Level2, Level3 = Level3 + @Level3, Level4 = Level4 + @Level4, Level5 = Level5 + @Level5,
  Level6 = Level6 + @Level6, Level7 = Level7 + @Level7 WHERE CommissionId IN (SELECT CommissionId FROM UserCommission WHERE UserId = @UserId AND CommissionPeriodId = @CommissionPeriodId);
