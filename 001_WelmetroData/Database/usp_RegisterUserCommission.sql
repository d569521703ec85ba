INSERT INTO UserCommission (UserId, CommissionPeriodId, PatronBonus, RetirementBonus, RtiBonus, CreationTime, LastModifierTime, CreationUser, LastModifierUser)
VALUES (@UserId, @CommissionPeriodId, @PatronBonus, @RetirementBonus, @RtiBonus, @CreationTime, @LastModifierTime, @CreationUser, @LastModifierUser);
