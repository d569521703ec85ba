SELECT OriginalProductId, Quantity FROM ProductPackages WHERE ProductId = @ProductId;
