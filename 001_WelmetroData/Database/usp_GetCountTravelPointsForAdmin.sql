SELECT COUNT(*) FROM UserTravelPoints t JOIN Users u ON u.UserId = t.UserId JOIN TravelPointsPeriods p ON p.TravelPointsPeriodId = t.TravelPointsPeriodId
WHERE (IFNULL(@UserId, 0) = 0 OR t.UserId = @UserId) AND (IFNULL(@Names, '') = '' OR u.Names LIKE '%' || @Names || '%')
  AND (IFNULL(@TravelPointsPeriodId, 0) = 0 OR t.TravelPointsPeriodId = @TravelPointsPeriodId);
