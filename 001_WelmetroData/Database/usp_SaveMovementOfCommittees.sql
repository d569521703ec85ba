INSERT INTO MovementOfCommittees (UserId, TypeOfMovement, Concept, Receipt, FileName, Amount, Status, Observation, PurchaseId, CreationTime, LastModifierTime, CreationUser, LastModifierUser)
VALUES (@UserId, @TypeOfMovement, @Concept, @Receipt, @FileName, @Amount, @Status, @Observation, @PurchaseId, @CreationTime, @LastModifierTime, @CreationUser, @LastModifierUser);
