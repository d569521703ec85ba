INSERT INTO PaymentDeposit VALUES (@PurchaseId, @Bank, @OperatingNumber, @ImageUrl, @PaymentDate, @CreationTime, @LastModifierTime, @CreationUser, @LastModifierUser);
UPDATE Purchases SET StatusPurchase = 'Validada', PaymentDate = @CreationTime, LastModifierTime = @LastModifierTime WHERE PurchaseId = @PurchaseId;
