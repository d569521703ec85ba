INSERT INTO Purchases (UserId, GrossAmount, NetAmount, RealPoints, PromotionPoints, PointsWholesale, Quantity, StoreId, StatusPurchase, ShippingStatus, TypePurchaseId,
  Receipt, DocumentReceipt, TypeDocumentReceipt, TypePayment, PaymentDate, CreationTime, LastModifierTime, CreationUser, LastModifierUser)
VALUES (@UserId, @GrossAmount, @NetAmount, @RealPoints, @PromotionPoints, @PointsWholesale, @Quantity, @StoreId, IFNULL(@StatusPurchase, 'Pendiente'), @ShippingStatus,
  @TypePurchaseId, @Receipt, @DocumentReceipt, @TypeDocumentReceipt, @TypePayment, CASE WHEN @StatusPurchase = 'Validada' THEN @CreationTime END, @CreationTime,
  @LastModifierTime, @CreationUser, @LastModifierUser);
SELECT last_insert_rowid();
