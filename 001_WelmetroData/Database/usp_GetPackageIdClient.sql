SELECT IFNULL((SELECT PackageId FROM Users WHERE UserId = @UserId), 0);
