SELECT UserId, RangeId FROM Users WHERE RangeId >= (SELECT MIN(RangeId) FROM RulesSchoolBonus);
