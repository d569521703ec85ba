INSERT INTO UserTravelPoints (UserId, TravelPointsPeriodId, Points) VALUES (@UserId, @TravelPointsPeriodId, @RealPoints)
  ON CONFLICT DO UPDATE SET Points = Points + excluded.Points;
