INSERT OR REPLACE INTO CommissionWholesale VALUES (@StoreId, @CommissionPeriodId, @CommissionWholesale);
