INSERT INTO ProductPackages (ProductId, OriginalProductId, Quantity) VALUES (@ProductId, @OriginalProductId, @Quantity);
