UPDATE TravelPointsPeriods SET PeriodName = @PeriodName, MinimumPoints = @MinimumPoints, StartDate = @StartDate, EndDate = @EndDate, Status = @Status,
  LastModifierTime = @LastModifierTime, LastModifierUser = @LastModifierUset WHERE TravelPointsPeriodId = @TravelPointsPeriodId;
