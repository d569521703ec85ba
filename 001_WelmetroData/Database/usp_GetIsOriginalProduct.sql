SELECT IsOriginalProduct FROM Products WHERE ProductId = @ProductId;
