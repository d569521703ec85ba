UPDATE UserNetwork SET GroupPoints = GroupPoints + @PromotionPoints
WHERE UserId = @UserId AND NetworkPeriodId IN (SELECT NetworkPeriodId FROM NetworkPeriods WHERE Status = 1);
