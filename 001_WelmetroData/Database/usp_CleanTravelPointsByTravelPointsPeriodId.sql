UPDATE UserTravelPoints SET Points = 0 WHERE TravelPointsPeriodId = @TravelPointsPeriodId;
