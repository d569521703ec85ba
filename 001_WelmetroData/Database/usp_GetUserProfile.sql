SELECT * FROM Users WHERE UserId = @UserId;
