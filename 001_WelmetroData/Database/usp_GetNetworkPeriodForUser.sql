SELECT NetworkPeriodId FROM NetworkPeriods WHERE Status = 1;
