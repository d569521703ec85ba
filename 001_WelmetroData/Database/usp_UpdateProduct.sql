UPDATE Products SET Active = @Active, WholesaleVisualisable = @WholesaleVisualisable, ProductName = @ProductName, Description = @Description, ImageName = @ImageName,
  Price = @Price, Category = @Category, ActivationPoints = @ActivationPoints, NetworkPoints = @NetworkPoints, PointsWholesale = @PointsWholesale, Discount = @Discount,
  IsOriginalProduct = @IsOriginalProduct, IdOriginalProduct = @IdOriginalProduct, Multipack = @Multipack, CodeGalletix = @CodeGalletix, PromotionPrice = @PromotionPrice,
  PromotionPoints = @PromotionPoints, LastModifierTime = @LastModifierTime, LastModifierUser = @LastModifierUser
WHERE ProductId = @ProductId;
