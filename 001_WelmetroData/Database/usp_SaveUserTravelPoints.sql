INSERT OR IGNORE INTO UserTravelPoints (UserId, TravelPointsPeriodId, Points) VALUES (@UserId, @TravelPointsPeriodId, 0);
