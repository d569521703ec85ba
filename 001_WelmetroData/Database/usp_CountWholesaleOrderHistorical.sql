SELECT COUNT(*) FROM OrderWholesale WHERE StoreId = @StoreId;
