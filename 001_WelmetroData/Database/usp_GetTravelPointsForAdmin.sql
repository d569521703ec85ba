SELECT t.UserId, u.Names, u.LastName, t.Points, CASE WHEN p.MinimumPoints > 0 THEN round(t.Points * 100.0 / p.MinimumPoints, 2) ELSE 0 END AS Progress, p.PeriodName
FROM UserTravelPoints t JOIN Users u ON u.UserId = t.UserId JOIN TravelPointsPeriods p ON p.TravelPointsPeriodId = t.TravelPointsPeriodId
WHERE (IFNULL(@UserId, 0) = 0 OR t.UserId = @UserId) AND (IFNULL(@Names, '') = '' OR u.Names LIKE '%' || @Names || '%')
  AND (IFNULL(@TravelPointsPeriodId, 0) = 0 OR t.TravelPointsPeriodId = @TravelPointsPeriodId)
ORDER BY t.Points DESC, t.UserId LIMIT @Size OFFSET (@Number - 1) * @Size;
