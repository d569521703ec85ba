SELECT p.ProductId, p.ProductName FROM CompulsoryProducts c JOIN Products p ON p.CodeGalletix = c.CodeGalletix AND p.Active = 1
WHERE c.TypePurchaseId = @TypePurchaseId;
