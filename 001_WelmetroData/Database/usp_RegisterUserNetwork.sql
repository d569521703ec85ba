INSERT INTO UserNetwork (UserId, PatronId, NetworkPeriodId, CreationTime, LastModifierTime, CreationUser, LastModifierUser)
VALUES (@UserId, @PatronId, @NetworkPeriodId, @CreationTime, @LastModifierTime, @CreationUser, @LastModifierUser);
UPDATE Users SET PatronId = @PatronId WHERE UserId = @UserId;
