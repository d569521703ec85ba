SELECT * FROM TypePurchases;
