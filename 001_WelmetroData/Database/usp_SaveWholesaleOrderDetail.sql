INSERT INTO OrderWholesaleDetail (WholesaleOrderId, ProductId, Quantity, SubtotalGrossAmount, SubtotalNetAmount)
VALUES (@WholesaleOrderId, @ProductId, @Quantity, @SubtotalGrossAmount, @SubtotalNetAmount);
UPDATE StoreInventory SET Quantity = Quantity - @Quantity WHERE StoreId = @WarehouseId AND ProductId = @ProductId;
