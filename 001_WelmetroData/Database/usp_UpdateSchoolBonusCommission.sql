UPDATE UserCommission SET SchoolBonus = SchoolBonus + @Amount WHERE UserId = @UserId AND CommissionPeriodId = @CommissionPeriodId;
