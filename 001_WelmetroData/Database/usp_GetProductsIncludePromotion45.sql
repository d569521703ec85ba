SELECT p.ProductId FROM Products p JOIN PromotionAmount45Products y ON y.CodeGalletix = p.CodeGalletix;
