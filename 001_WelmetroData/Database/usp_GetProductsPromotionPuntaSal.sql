SELECT p.ProductId FROM Products p JOIN PromotionPuntaSalProducts s ON s.CodeGalletix = p.CodeGalletix;
