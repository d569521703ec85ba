UPDATE UserCommission SET PatronBonus = @PatronBonus, RetirementBonus = @RetirementBonus, RtiBonus = @RtiBonus, ExtraBonus = @ExtraBonus,
  TeamBonus = @TeamBonus, SchoolBonus = @SchoolBonus, LastModifierTime = datetime('now', 'localtime') WHERE CommissionId = @CommissionId;
