SELECT PurchaseId, strftime('%Y-%m-%d %H:%M:%S', CreationTime) AS CreationTime, RealPoints, PromotionPoints, PointsWholesale, TypePurchaseId, StoreId,
TypePayment, StatusPurchase, ShippingStatus FROM Purchases WHERE PurchaseId = @PurchaseId;
