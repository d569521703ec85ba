SELECT TravelPointsPeriodId FROM TravelPointsPeriods WHERE Status = 1 AND date(EndDate) >= date('now', 'localtime');
