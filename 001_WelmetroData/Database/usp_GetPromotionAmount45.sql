SELECT * FROM PromotionAmount45;
