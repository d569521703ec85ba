INSERT OR REPLACE INTO PaymentDepositWholesale (WholesaleOrderId, PaymentDate, Bank, ImageUrl, OperatingNumber, CreationTime, LastModifierTime, CreationUser, LastModifierUser)
VALUES (@WholesaleOrderId, @PaymentDate, @Bank, @ImageUrl, @OperatingNumber, @CreationTime, @LastModifierTime, @CreationUser, @LastModifierUser);
UPDATE OrderWholesale SET PaymentDate = @PaymentDate WHERE WholesaleOrderId = @WholesaleOrderId;
