SELECT COUNT(*) FROM UserCommission c JOIN Users u ON u.UserId = c.UserId
WHERE (IFNULL(@UserId, 0) = 0 OR c.UserId = @UserId) AND (IFNULL(@CommissionPeriodId, 0) = 0 OR c.CommissionPeriodId = @CommissionPeriodId)
  AND (IFNULL(@Names, '') = '' OR u.Names || ' ' || u.LastName LIKE '%' || @Names || '%');
