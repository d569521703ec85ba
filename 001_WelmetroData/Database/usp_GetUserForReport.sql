SELECT * FROM UserAdminView ORDER BY UserId;
