UPDATE Purchases SET CreationTime = IFNULL(datetime(@CreationTime), CreationTime), RealPoints = @RealPoints, PromotionPoints = @PromotionPoints,
PointsWholesale = @PointsWholesale, TypePurchaseId = @TypePurchaseId, StoreId = @StoreId, TypePayment = @TypePayment, StatusPurchase = @StatusPurchase,
ShippingStatus = @ShippingStatus, LastModifierTime = datetime('now', 'localtime') WHERE PurchaseId = @PurchaseId;
