WITH RECURSIVE n AS (SELECT UserId, PatronId FROM UserNetwork WHERE NetworkPeriodId IN (SELECT NetworkPeriodId FROM NetworkPeriods WHERE Status = 1)),
up(UserId) AS (SELECT PatronId FROM n WHERE UserId = @UserId UNION SELECT n.PatronId FROM n JOIN up ON n.UserId = up.UserId)
SELECT UserId FROM up WHERE UserId > 0;
