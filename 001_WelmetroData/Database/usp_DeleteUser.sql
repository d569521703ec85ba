DELETE FROM UserNetwork WHERE UserId = @UserId;
DELETE FROM UserCommission WHERE UserId = @UserId;
DELETE FROM UserTravelPoints WHERE UserId = @UserId;
DELETE FROM Users WHERE UserId = @UserId;
