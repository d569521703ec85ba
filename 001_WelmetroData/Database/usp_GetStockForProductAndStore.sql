SELECT Quantity, FreeStock FROM StoreInventory WHERE ProductId = @ProductId AND StoreId = @StoreId;
