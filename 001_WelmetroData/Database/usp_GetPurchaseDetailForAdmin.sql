SELECT d.ProductId, p.ProductName, d.Quantity, d.SubtotalNetAmount, d.SubtotalPoints FROM PurchaseDetail d LEFT JOIN Products p ON p.ProductId = d.ProductId
WHERE d.PurchaseId = @PurchaseId ORDER BY d.PurchaseDetailId LIMIT @Size OFFSET (@Number - 1) * @Size;
