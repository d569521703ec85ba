WITH RECURSIVE up(UserId, NetworkPeriodId, Lvl) AS (
  SELECT @UserId, n.NetworkPeriodId, 0 FROM NetworkPeriods n JOIN CommissionPeriods c ON c.StartDate BETWEEN n.StartDate AND n.EndDate WHERE c.CommissionPeriodId = @CommissionPeriodId
  UNION ALL
  SELECT un.PatronId, up.NetworkPeriodId, Lvl + 1 FROM up JOIN UserNetwork un ON un.UserId = up.UserId AND un.NetworkPeriodId = up.NetworkPeriodId WHERE un.PatronId > 0 AND Lvl < 5)
SELECT u.UserId AS UserID, u.RangeId, u.PackageId FROM up JOIN Users u ON u.UserId = up.UserId WHERE Lvl > 0 ORDER BY Lvl;
