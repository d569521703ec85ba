SELECT COUNT(*) FROM Purchases WHERE UserId = @UserId;
