UPDATE Purchases SET ShippingStatus = 'Enviado' WHERE PurchaseId = @PurchaseId;
