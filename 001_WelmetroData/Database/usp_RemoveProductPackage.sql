DELETE FROM ProductPackages WHERE ProductId = @ProductId;
