SELECT RulesSchoolBonusId FROM HistorySchoolBonus WHERE UserId = @UserId;
