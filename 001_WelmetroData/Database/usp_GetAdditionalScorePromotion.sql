SELECT AdditionalPercentage, StartDate, EndDate FROM AdditionalScorePromotion ORDER BY AdditionalScorePromotionId DESC LIMIT 1;
