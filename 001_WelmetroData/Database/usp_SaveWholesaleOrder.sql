INSERT INTO OrderWholesale (WarehouseId, GrossAmount, NetAmount, Quantity, StoreId, StatusPurchase, ShippingStatus, TypePurchaseWholesaleId, TypePayment, PaymentDate,
  CreationTime, LastModifierTime, CreationUser, LastModifierUser)
VALUES (@WarehouseId, @GrossAmount, @NetAmount, @Quantity, @StoreId, @StatusPurchase, @ShippingStatus, @TypePurchaseWholesaleId, @TypePayment, @PaymentDate,
  @CreationTime, @LastModifierTime, @CreationUser, @LastModifierUser);
SELECT last_insert_rowid();
