UPDATE PromotionAmount45 SET PointsEvaluated = @PointsEvaluated, Quantity = @Quantity, StartDatePromotionEvaluation = @StartDatePromotionEvaluation,
EndDatePromotionEvaluation = @EndDatePromotionEvaluation, StartDatePromotionRun = @StartDatePromotionRun, EndDatePromotionRun = @EndDatePromotionRun, Active = @Active,
LastModifierTime = datetime('now', 'localtime'), LastModifierUser = @LastModifierUser WHERE PromotionAmountId = @PromotionAmountId;
