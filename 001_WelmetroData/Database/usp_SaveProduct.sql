INSERT INTO Products (ProductName, Description, ImageName, Price, Category, ActivationPoints, NetworkPoints, PointsWholesale, Discount, IsOriginalProduct, IdOriginalProduct,
  Multipack, CodeGalletix, PromotionPrice, PromotionPoints, Active, WholesaleVisualisable, CreationTime, LastModifierTime, CreationUser, LastModifierUser)
VALUES (@ProductName, @Description, @ImageName, @Price, @Category, @ActivationPoints, @NetworkPoints, @PointsWholesale, @Discount, @IsOriginalProduct, @IdOriginalProduct,
  @Multipack, @CodeGalletix, @PromotionPrice, @PromotionPoints, @Active, @WholesaleVisualisable, @CreationTime, @LastModifierTime, @CreationUser, @LastModifierUser);
INSERT INTO StoreInventory (StoreId, ProductId, Quantity, FreeStock) SELECT StoreId, (SELECT MAX(ProductId) FROM Products), 0, 0 FROM Stores WHERE @IsOriginalProduct = 1;
SELECT MAX(ProductId) FROM Products;
