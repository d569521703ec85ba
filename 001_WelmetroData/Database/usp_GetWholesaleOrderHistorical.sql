SELECT WholesaleOrderId, CreationTime, GrossAmount, NetAmount, Quantity, TypePayment, StatusPurchase, ShippingStatus, TypePurchaseWholesaleId
FROM OrderWholesale WHERE StoreId = @StoreId
ORDER BY WholesaleOrderId DESC LIMIT @Size OFFSET (@Number - 1) * @Size;
