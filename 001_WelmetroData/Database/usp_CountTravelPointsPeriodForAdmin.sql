SELECT COUNT(*) FROM TravelPointsPeriods WHERE IFNULL(@PeriodName, '') = '' OR PeriodName LIKE '%' || @PeriodName || '%';
