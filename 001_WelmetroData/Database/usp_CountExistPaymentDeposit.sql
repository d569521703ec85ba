SELECT COUNT(*) FROM PaymentDeposit WHERE PurchaseId = @PurchaseId;
