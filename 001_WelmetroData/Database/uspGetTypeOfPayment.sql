SELECT TypePaymentId, Name FROM TypePayments;
