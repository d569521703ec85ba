UPDATE Users SET Password = @Password WHERE UserId = @UserId;
