INSERT INTO PurchaseDetail (PurchaseId, ProductId, Quantity, SubtotalPoints, SubtotalGrossAmount, SubtotalPointsNetwork, SubtotalNetAmount, SubtotalPointsWholesale)
VALUES (@PurchaseId, @ProductId, @Quantity, @SubtotalPoints, @SubtotalGrossAmount, @SubtotalPointsNetwork, @SubtotalNetAmount, @SubtotalPointsWholesale);
