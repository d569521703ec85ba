SELECT Category FROM Products WHERE ProductId = @ProductId;
