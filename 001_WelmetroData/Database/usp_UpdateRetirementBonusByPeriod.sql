UPDATE UserCommission SET RetirementBonus = RetirementBonus + @RetirementBonus WHERE UserId = @UserId AND CommissionPeriodId = @CommissionPeriodId;
INSERT OR IGNORE INTO DetailRetirementBonus (CommissionId) SELECT CommissionId FROM UserCommission WHERE UserId = @UserId AND CommissionPeriodId = @CommissionPeriodId;
UPDATE DetailRetirementBonus SET Level1 = Level1 + @Level1, Level2 = Level2 + @Level2, Level3 = Level3 + @Level3, Level4 = Level4 + @Level4, Level5 = Level5 + @Level5,
  Level6 = Level6 + @Level6, Level7 = Level7 + @Level7, Level8 = Level8 + @Level8, Level9 = Level9 + @Level9, Level10 = Level10 + @Level10
  WHERE CommissionId IN (SELECT CommissionId FROM UserCommission WHERE UserId = @UserId AND CommissionPeriodId = @CommissionPeriodId);
