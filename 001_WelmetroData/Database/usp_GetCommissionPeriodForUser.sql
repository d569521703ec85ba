SELECT CommissionPeriodId FROM CommissionPeriods WHERE Status = 1;
