SELECT TravelPointsPeriodId, PeriodName FROM TravelPointsPeriods WHERE Status = 1 ORDER BY TravelPointsPeriodId DESC;
