INSERT INTO TravelPointsPeriods (PeriodName, MinimumPoints, StartDate, EndDate, Status, CreationTime, CreationUser)
VALUES (@PeriodName, @MinimumPoints, @StartDate, @EndDate, @Status, @CreationTime, @CreationUser);
