SELECT CASE WHEN EXISTS (SELECT 1 FROM Users WHERE Document = @Document AND UserId <> @UserId) THEN 'El documento ya está registrado'
WHEN EXISTS (SELECT 1 FROM Users WHERE Mail = @Mail AND UserId <> @UserId) THEN 'El correo ya está registrado' ELSE '' END;
