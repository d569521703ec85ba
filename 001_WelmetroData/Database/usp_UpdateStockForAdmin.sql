UPDATE StoreInventory SET Quantity = Quantity + @Increase - @Decrease, FreeStock = @FreeStock WHERE StoreInventoryId = @StoreInventoryId;
SELECT changes();
