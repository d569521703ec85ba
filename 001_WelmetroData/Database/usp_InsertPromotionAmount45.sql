INSERT INTO PromotionAmount45 (PointsEvaluated, Quantity, StartDatePromotionEvaluation, EndDatePromotionEvaluation, StartDatePromotionRun, EndDatePromotionRun, Active, CreationTime, CreationUser)
VALUES (@PointsEvaluated, @Quantity, @StartDatePromotionEvaluation, @EndDatePromotionEvaluation, @StartDatePromotionRun, @EndDatePromotionRun, @Active, datetime('now', 'localtime'), @CreationUser);
