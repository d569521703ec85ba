SELECT IFNULL(SUM(PatronBonus), 0) FROM UserCommission WHERE UserId = @UserId AND CommissionPeriodId = @CommissionPeriodId;
