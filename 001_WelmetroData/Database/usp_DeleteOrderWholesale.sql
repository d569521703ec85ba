DELETE FROM OrderWholesaleDetail WHERE WholesaleOrderId = @WholesaleOrderId;
DELETE FROM OrderWholesale WHERE WholesaleOrderId = @WholesaleOrderId;
