SELECT count(*) FROM Purchases WHERE UserId = @UserId;
