SELECT * FROM RulesTeamBonus;
