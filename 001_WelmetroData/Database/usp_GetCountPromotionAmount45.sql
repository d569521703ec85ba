SELECT COUNT(*) FROM PromotionAmount45;
