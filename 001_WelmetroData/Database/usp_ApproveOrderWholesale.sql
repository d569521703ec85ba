UPDATE OrderWholesale SET StatusPurchase = 'Aprobado' WHERE WholesaleOrderId = @WholesaleOrderId;
