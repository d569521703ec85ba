SELECT COUNT(*) FROM OrderWholesaleDetail WHERE WholesaleOrderId = @WholesaleOrderId;
