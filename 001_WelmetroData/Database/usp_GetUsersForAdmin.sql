SELECT * FROM UserAdminView WHERE (coalesce(@UserId, 0) = 0 OR UserId = @UserId) AND (coalesce(@Document, '') = '' OR Document = @Document)
  AND (coalesce(@Names, '') = '' OR Names || ' ' || LastName LIKE '%' || @Names || '%')
  AND (@StartDateString IS NULL OR substr(CreationTime, 1, 10) >= substr(@StartDateString, 7, 4) || '-' || substr(@StartDateString, 1, 2) || '-' || substr(@StartDateString, 4, 2))
  AND (@EndDateString IS NULL OR substr(CreationTime, 1, 10) <= substr(@EndDateString, 7, 4) || '-' || substr(@EndDateString, 1, 2) || '-' || substr(@EndDateString, 4, 2))
ORDER BY UserId DESC LIMIT @Size OFFSET (@Number - 1) * @Size;
