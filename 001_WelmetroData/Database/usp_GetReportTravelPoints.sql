SELECT t.UserId, u.Names, u.LastName, t.Points, CASE WHEN p.MinimumPoints > 0 THEN round(t.Points * 100.0 / p.MinimumPoints, 2) ELSE 0 END AS Progress, p.PeriodName
FROM UserTravelPoints t JOIN Users u ON u.UserId = t.UserId JOIN TravelPointsPeriods p ON p.TravelPointsPeriodId = t.TravelPointsPeriodId
WHERE t.TravelPointsPeriodId = @TravelPointsPeriodId ORDER BY t.Points DESC, t.UserId;
