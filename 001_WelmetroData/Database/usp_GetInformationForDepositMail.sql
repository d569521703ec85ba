SELECT u.Names, s.StoreName, p.NetAmount, p.TypePayment, u.Document, t.Name NameTypePurchase, p.TypeDocumentReceipt, p.Receipt, p.CreationTime
FROM Purchases p JOIN Users u ON u.UserId = p.UserId LEFT JOIN Stores s ON s.StoreId = p.StoreId LEFT JOIN TypePurchases t ON t.TypePurchaseId = p.TypePurchaseId
WHERE p.PurchaseId = @PurchaseId;
