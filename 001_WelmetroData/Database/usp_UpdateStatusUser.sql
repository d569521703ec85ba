UPDATE Users SET Active = 0, AccountStatus = 'Inactive' WHERE UserId = @UserId;
