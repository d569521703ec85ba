SELECT * FROM RulesSchoolBonus;
