SELECT * FROM PromotionAmount45 ORDER BY PromotionAmountId DESC LIMIT @Size OFFSET (@Number - 1) * @Size;
