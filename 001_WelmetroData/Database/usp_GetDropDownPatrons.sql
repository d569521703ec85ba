SELECT UserId, Names || ' ' || LastName Names FROM Users WHERE Names || ' ' || LastName LIKE '%' || @NamePatron || '%';
