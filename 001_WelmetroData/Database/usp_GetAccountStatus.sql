SELECT (SELECT AccountStatus FROM Users WHERE UserId = @UserId);
