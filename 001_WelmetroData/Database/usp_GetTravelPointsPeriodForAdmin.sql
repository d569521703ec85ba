SELECT TravelPointsPeriodId, PeriodName, MinimumPoints, StartDate, EndDate, Status FROM TravelPointsPeriods
WHERE IFNULL(@PeriodName, '') = '' OR PeriodName LIKE '%' || @PeriodName || '%'
ORDER BY TravelPointsPeriodId DESC LIMIT @Size OFFSET (@Number - 1) * @Size;
