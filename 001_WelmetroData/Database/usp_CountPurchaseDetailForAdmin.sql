SELECT COUNT(*) FROM PurchaseDetail WHERE PurchaseId = @PurchaseId;
