UPDATE UserCommission SET TeamBonus = TeamBonus + @Amount WHERE UserId = @UserId AND CommissionPeriodId = @CommissionPeriodId;
