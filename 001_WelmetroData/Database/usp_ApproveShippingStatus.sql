UPDATE OrderWholesale SET ShippingStatus = 'Enviado' WHERE WholesaleOrderId = @WholesaleOrderId;
