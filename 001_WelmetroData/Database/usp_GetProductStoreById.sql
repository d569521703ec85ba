SELECT * FROM Products WHERE ProductId = @ProductId;
