SELECT t.* FROM TypePurchases t JOIN Users u ON u.UserId = @UserId
WHERE (u.AccountStatus = 'Pending') = (t.SubTypePurchaseId = 1);
