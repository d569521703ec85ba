SELECT IFNULL((SELECT k.Discount FROM Users u JOIN Packages k ON k.PackageId = u.PackageId WHERE u.UserId = @UserId), 0);
