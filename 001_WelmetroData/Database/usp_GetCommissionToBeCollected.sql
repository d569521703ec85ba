SELECT (SELECT TOTAL(PatronBonus) + TOTAL(RetirementBonus) + TOTAL(RtiBonus) + TOTAL(ExtraBonus) + TOTAL(TeamBonus) + TOTAL(FreedomBonus) + TOTAL(SchoolBonus)
  + TOTAL(MarketingBonus) FROM UserCommission WHERE UserId = @UserId)
  - (SELECT TOTAL(Amount) FROM MovementOfCommittees WHERE UserId = @UserId AND TypeOfMovement = 'Salida');
