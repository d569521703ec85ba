SELECT COUNT(*) FROM Purchases WHERE UserId = @UserId AND StatusPurchase = 'Pendiente';
