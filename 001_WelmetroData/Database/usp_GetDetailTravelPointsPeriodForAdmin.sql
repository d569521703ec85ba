SELECT TravelPointsPeriodId, PeriodName, MinimumPoints, StartDate, EndDate, Status FROM TravelPointsPeriods WHERE TravelPointsPeriodId = @TravelPointsPeriodId;
