UPDATE UserNetwork SET RealPoints = RealPoints + @RealPoints, PromotionPoints = PromotionPoints + @PromotionPoints
WHERE UserId = @UserId AND NetworkPeriodId IN (SELECT NetworkPeriodId FROM NetworkPeriods WHERE Status = 1);
