SELECT PromotionAmountId, PointsEvaluated, Quantity, Active,
strftime('%d/%m/%Y', StartDatePromotionEvaluation) AS StartDatePromotionEvaluation, strftime('%H:%M', StartDatePromotionEvaluation) AS StartHourPromotionEvaluation,
strftime('%d/%m/%Y', EndDatePromotionEvaluation) AS EndDatePromotionEvaluation, strftime('%H:%M', EndDatePromotionEvaluation) AS EndHourPromotionEvaluation,
strftime('%d/%m/%Y', StartDatePromotionRun) AS StartDatePromotionRun, strftime('%H:%M', StartDatePromotionRun) AS StartHourPromotionRun,
strftime('%d/%m/%Y', EndDatePromotionRun) AS EndDatePromotionRun, strftime('%H:%M', EndDatePromotionRun) AS EndHourPromotionRun
FROM PromotionAmount45 WHERE PromotionAmountId = @PromotionAmountId;
