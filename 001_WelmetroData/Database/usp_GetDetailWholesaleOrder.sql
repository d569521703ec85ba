SELECT d.ProductId, p.ProductName, d.Quantity, d.SubtotalGrossAmount, d.SubtotalNetAmount
FROM OrderWholesaleDetail d LEFT JOIN Products p ON p.ProductId = d.ProductId
WHERE d.WholesaleOrderId = @WholesaleOrderId
ORDER BY d.WholesaleOrderDetailId LIMIT @Size OFFSET (@Number - 1) * @Size;
