SELECT TypePaymentId, Name FROM TypePayments WHERE ForEditPurchase = 1;
