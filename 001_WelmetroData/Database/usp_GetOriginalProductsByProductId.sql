SELECT k.OriginalProductId AS productId, k.Quantity AS quantity, p.ProductName AS productName
FROM ProductPackages k JOIN Products p ON p.ProductId = k.OriginalProductId WHERE k.ProductId = @ProductId;
