SELECT t.UserId, p.PeriodName, t.Points, p.MinimumPoints, CASE WHEN p.MinimumPoints > 0 THEN round(t.Points * 100.0 / p.MinimumPoints, 2) ELSE 0 END AS Progress
FROM UserTravelPoints t JOIN TravelPointsPeriods p ON p.TravelPointsPeriodId = t.TravelPointsPeriodId
WHERE t.UserId = @UserId AND t.TravelPointsPeriodId = (SELECT TravelPointsPeriodId FROM TravelPointsPeriods WHERE Status = 1 AND date('now', 'localtime') BETWEEN date(StartDate) AND date(EndDate) ORDER BY TravelPointsPeriodId DESC LIMIT 1);
