DELETE FROM PurchaseDetail WHERE PurchaseId = @PurchaseId;
DELETE FROM PaymentDeposit WHERE PurchaseId = @PurchaseId;
DELETE FROM Purchases WHERE PurchaseId = @PurchaseId;
