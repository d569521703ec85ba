DELETE FROM PromotionAmount45 WHERE PromotionAmountId = @PromotionAmountId;
