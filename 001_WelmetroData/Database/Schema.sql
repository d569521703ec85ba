CREATE TABLE Stores (StoreId INTEGER PRIMARY KEY, StoreName TEXT, Address TEXT, Phone TEXT, Mail TEXT, Ruc TEXT, IsWholesale INTEGER DEFAULT 0, Amount REAL DEFAULT 0, Active INTEGER DEFAULT 1);
CREATE TABLE Packages (PackageId INTEGER PRIMARY KEY, Name TEXT, Amount REAL, Discount REAL);
CREATE TABLE Ranges (RangeId INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE TypePayments (TypePaymentId INTEGER PRIMARY KEY, Name TEXT, ForEditPurchase INTEGER DEFAULT 1);
CREATE TABLE TypePurchases (TypePurchaseId INTEGER PRIMARY KEY, Name TEXT, SubTypePurchaseId INTEGER, PointsToPurchase REAL, PriceToPurchase REAL, Discount REAL);
CREATE TABLE Users (UserId INTEGER PRIMARY KEY, Document TEXT, TypeDocument TEXT, Names TEXT, LastName TEXT, UserName TEXT, Password TEXT, Mail TEXT, Address TEXT,
  CountryId INTEGER, DepartmentId INTEGER, ProvinceId INTEGER, DistrictId INTEGER, Phone TEXT, Ubigeo TEXT, BirthDate TEXT, ProfilePicture TEXT, RecognitionName TEXT,
  StoreId INTEGER, PatronId INTEGER, PackageId INTEGER, RangeId INTEGER DEFAULT 1, AccountStatus TEXT, Active INTEGER DEFAULT 1, DrawOffCount INTEGER, Bank TEXT,
  BankAccount TEXT, InterbankAccount TEXT, Ruc TEXT, HolderName TEXT, CreationTime TEXT, LastModifierTime TEXT, CreationUser INTEGER, LastModifierUser INTEGER);
CREATE TABLE NetworkPeriods (NetworkPeriodId INTEGER PRIMARY KEY, PeriodName TEXT, StartDate TEXT, EndDate TEXT, Status INTEGER);
CREATE TABLE CommissionPeriods (CommissionPeriodId INTEGER PRIMARY KEY, PeriodName TEXT, StartDate TEXT, EndDate TEXT, Status INTEGER);
CREATE TABLE UserNetwork (UserNetworkId INTEGER PRIMARY KEY, UserId INTEGER, PatronId INTEGER, NetworkPeriodId INTEGER, RealPoints REAL DEFAULT 0,
  PromotionPoints REAL DEFAULT 0, GroupPoints REAL DEFAULT 0, CreationTime TEXT, LastModifierTime TEXT, CreationUser INTEGER, LastModifierUser INTEGER);
CREATE TABLE UserCommission (CommissionId INTEGER PRIMARY KEY, UserId INTEGER, CommissionPeriodId INTEGER, PatronBonus REAL DEFAULT 0, RetirementBonus REAL DEFAULT 0,
  RtiBonus REAL DEFAULT 0, ExtraBonus REAL DEFAULT 0, TeamBonus REAL DEFAULT 0, FreedomBonus REAL DEFAULT 0, SchoolBonus REAL DEFAULT 0, MarketingBonus REAL DEFAULT 0,
  CreationTime TEXT, LastModifierTime TEXT, CreationUser INTEGER, LastModifierUser INTEGER);
CREATE TABLE DetailPatronBonus (CommissionId INTEGER PRIMARY KEY, Level1 REAL DEFAULT 0, Level2 REAL DEFAULT 0, Level3 REAL DEFAULT 0, Level4 REAL DEFAULT 0,
  Level5 REAL DEFAULT 0, Level6 REAL DEFAULT 0, Level7 REAL DEFAULT 0);
CREATE TABLE DetailRetirementBonus (CommissionId INTEGER PRIMARY KEY, Level1 REAL DEFAULT 0, Level2 REAL DEFAULT 0, Level3 REAL DEFAULT 0, Level4 REAL DEFAULT 0,
  Level5 REAL DEFAULT 0, Level6 REAL DEFAULT 0, Level7 REAL DEFAULT 0, Level8 REAL DEFAULT 0, Level9 REAL DEFAULT 0, Level10 REAL DEFAULT 0);
CREATE TABLE RulesTeamBonus (RangeId INTEGER PRIMARY KEY, VIP200 REAL, "Limit" REAL);
CREATE TABLE RulesSchoolBonus (RulesSchoolBonusId INTEGER PRIMARY KEY, RangeId INTEGER, NumberOfTimesWon INTEGER, Amount REAL);
CREATE TABLE HistorySchoolBonus (HistorySchoolBonusId INTEGER PRIMARY KEY, UserId INTEGER, CommissionPeriodId INTEGER, RangeId INTEGER, RulesSchoolBonusId INTEGER, Amount REAL, CreationTime TEXT);
CREATE TABLE MovementOfCommittees (MovementOfCommitteesId INTEGER PRIMARY KEY, UserId INTEGER, TypeOfMovement TEXT, Concept TEXT, Receipt TEXT, FileName TEXT, Amount REAL,
  Status TEXT, Observation TEXT, PurchaseId INTEGER, CreationTime TEXT, LastModifierTime TEXT, CreationUser INTEGER, LastModifierUser INTEGER);
CREATE TABLE CommissionWholesale (StoreId INTEGER, CommissionPeriodId INTEGER, CommissionWholesale REAL, PRIMARY KEY (StoreId, CommissionPeriodId));
CREATE TABLE TravelPointsPeriods (TravelPointsPeriodId INTEGER PRIMARY KEY, PeriodName TEXT, MinimumPoints REAL, StartDate TEXT, EndDate TEXT, Status INTEGER,
  CreationTime TEXT, LastModifierTime TEXT, CreationUser INTEGER, LastModifierUser INTEGER);
CREATE TABLE UserTravelPoints (UserId INTEGER, TravelPointsPeriodId INTEGER, Points REAL DEFAULT 0, PRIMARY KEY (UserId, TravelPointsPeriodId));
CREATE TABLE Products (ProductId INTEGER PRIMARY KEY, ProductName TEXT, Description TEXT, ImageName TEXT, Price REAL, Category TEXT, ActivationPoints REAL, NetworkPoints REAL,
  PointsWholesale REAL, Discount REAL, IsOriginalProduct INTEGER, IdOriginalProduct INTEGER, Multipack INTEGER, CodeGalletix TEXT, PromotionPrice INTEGER, PromotionPoints INTEGER,
  Active INTEGER, WholesaleVisualisable INTEGER, CreationTime TEXT, LastModifierTime TEXT, CreationUser INTEGER, LastModifierUser INTEGER);
CREATE TABLE ProductPackages (ProductId INTEGER, OriginalProductId INTEGER, Quantity INTEGER);
CREATE TABLE StoreInventory (StoreInventoryId INTEGER PRIMARY KEY, StoreId INTEGER, ProductId INTEGER, Quantity INTEGER DEFAULT 0, FreeStock INTEGER DEFAULT 0);
CREATE TABLE CompulsoryProducts (TypePurchaseId INTEGER, CodeGalletix TEXT);
CREATE TABLE PromotionPuntaSalProducts (CodeGalletix TEXT PRIMARY KEY);
CREATE TABLE PromotionAmount45 (PromotionAmountId INTEGER PRIMARY KEY, PointsEvaluated REAL, Quantity INTEGER, StartDatePromotionEvaluation TEXT, EndDatePromotionEvaluation TEXT,
  StartDatePromotionRun TEXT, EndDatePromotionRun TEXT, Active INTEGER, CreationTime TEXT, LastModifierTime TEXT, CreationUser INTEGER, LastModifierUser INTEGER);
CREATE TABLE PromotionAmount45Products (CodeGalletix TEXT PRIMARY KEY);
CREATE TABLE AdditionalScorePromotion (AdditionalScorePromotionId INTEGER PRIMARY KEY, AdditionalPercentage REAL, StartDate TEXT, EndDate TEXT);
CREATE TABLE Purchases (PurchaseId INTEGER PRIMARY KEY, UserId INTEGER, GrossAmount REAL, NetAmount REAL, RealPoints REAL, PromotionPoints REAL, PointsWholesale REAL, Quantity INTEGER,
  StoreId INTEGER, StatusPurchase TEXT, ShippingStatus TEXT, TypePurchaseId INTEGER, Receipt TEXT, DocumentReceipt TEXT, TypeDocumentReceipt TEXT, TypePayment TEXT, PaymentDate TEXT,
  CreationTime TEXT, LastModifierTime TEXT, CreationUser INTEGER, LastModifierUser INTEGER);
CREATE TABLE PurchaseDetail (PurchaseDetailId INTEGER PRIMARY KEY, PurchaseId INTEGER, ProductId INTEGER, Quantity INTEGER, SubtotalPoints REAL, SubtotalGrossAmount REAL,
  SubtotalPointsNetwork REAL, SubtotalNetAmount REAL, SubtotalPointsWholesale REAL);
CREATE TABLE PaymentDeposit (PurchaseId INTEGER PRIMARY KEY, Bank TEXT, OperatingNumber TEXT, ImageUrl TEXT, PaymentDate TEXT, CreationTime TEXT, LastModifierTime TEXT,
  CreationUser INTEGER, LastModifierUser INTEGER);
CREATE TABLE OrderWholesale (WholesaleOrderId INTEGER PRIMARY KEY, WarehouseId INTEGER, GrossAmount REAL, NetAmount REAL, Quantity INTEGER, StoreId INTEGER, StatusPurchase TEXT,
  ShippingStatus TEXT, TypePurchaseWholesaleId INTEGER, TypePayment TEXT, PaymentDate TEXT, CreationTime TEXT, LastModifierTime TEXT, CreationUser INTEGER, LastModifierUser INTEGER);
CREATE TABLE OrderWholesaleDetail (WholesaleOrderDetailId INTEGER PRIMARY KEY, WholesaleOrderId INTEGER, ProductId INTEGER, Quantity INTEGER, SubtotalGrossAmount REAL, SubtotalNetAmount REAL);
CREATE TABLE PaymentDepositWholesale (WholesaleOrderId INTEGER PRIMARY KEY, PaymentDate TEXT, Bank TEXT, ImageUrl TEXT, OperatingNumber TEXT, CreationTime TEXT, LastModifierTime TEXT,
  CreationUser INTEGER, LastModifierUser INTEGER);
CREATE TABLE ApplicationLog (ApplicationLogId INTEGER PRIMARY KEY, Message TEXT, TypeLog INTEGER, CreationTime TEXT);
CREATE VIEW UserAdminView AS SELECT u.UserId, u.Names, u.LastName, u.RecognitionName, u.TypeDocument, u.Document, u.Phone, r.Name MaxRange,
  p.Names || ' ' || p.LastName Patron, p.Phone PatronPhone, k.Name PackageName, k.Amount PackageAmount, strftime('%d/%m/%Y', u.CreationTime) CreationDate,
  strftime('%H:%M:%S', u.CreationTime) CreationHour, strftime('%d/%m/%Y', b.PaymentDate) PaymentDate, strftime('%H:%M:%S', b.PaymentDate) PaymentHour,
  s.StoreName, u.Mail, strftime('%d/%m/%Y', u.BirthDate) BirthDate, u.DepartmentId Department, u.ProvinceId Province, u.DistrictId District,
  u.AccountStatus, u.PatronId, u.PackageId, u.CreationTime
FROM Users u LEFT JOIN Ranges r ON r.RangeId = u.RangeId LEFT JOIN Users p ON p.UserId = u.PatronId LEFT JOIN Packages k ON k.PackageId = u.PackageId
  LEFT JOIN Stores s ON s.StoreId = u.StoreId
  LEFT JOIN (SELECT UserId, min(PaymentDate) PaymentDate FROM Purchases WHERE TypePurchaseId = 1 GROUP BY UserId) b ON b.UserId = u.UserId;

INSERT INTO Stores (StoreId, StoreName, Address, IsWholesale, Amount) VALUES (1, 'Almacen Central', 'Av. Principal 100', 0, 0), (2, 'Mayorista Norte', 'Jr. Norte 200', 1, 500);
INSERT INTO Packages VALUES (1, 'Pack Basico', 100, 0.1), (2, 'Pack Ejecutivo', 300, 0.2), (3, 'Pack Premium', 600, 0.3), (4, 'Pack Elite', 1000, 0.4);
INSERT INTO Ranges VALUES (1, 'Socio'), (2, 'Bronce'), (3, 'Plata'), (4, 'Oro'), (5, 'Platino'), (6, 'Rubi'), (7, 'Esmeralda'), (8, 'Diamante'), (9, 'Doble Diamante');
INSERT INTO TypePayments (Name, ForEditPurchase) VALUES ('Deposito', 1), ('Canje', 1), ('Canje Adicional', 1), ('Saldo Disponible', 0);
INSERT INTO TypePurchases VALUES (1, 'Afiliacion', 1, 0, 0, 0), (2, 'Recompra', 2, 20, 0, 0.25), (3, 'Viaje', 3, 20, 0, 0.25);
INSERT INTO CompulsoryProducts VALUES (1, 'KIT');
INSERT INTO NetworkPeriods VALUES (1, 'Periodo Actual', date('now', 'start of month'), date('now', 'start of month', '+1 month', '-1 day'), 1);
INSERT INTO CommissionPeriods VALUES (1, 'Periodo Actual', date('now', 'start of month'), date('now', 'start of month', '+1 month', '-1 day'), 1),
  (2, 'Periodo Anterior', date('now', 'start of month', '-1 month'), date('now', 'start of month', '-1 day'), 0),
  (3, 'Periodo Antiguo', date('now', 'start of month', '-2 month'), date('now', 'start of month', '-1 month', '-1 day'), 0);
INSERT INTO RulesTeamBonus VALUES (3, 200, 500), (4, 400, 1000);
INSERT INTO RulesSchoolBonus (RangeId, NumberOfTimesWon, Amount) VALUES (2, 1, 100), (3, 2, 200), (4, 3, 300);
INSERT INTO PromotionPuntaSalProducts VALUES ('PUNTASAL');
INSERT INTO PromotionAmount45Products VALUES ('YAPA');
INSERT INTO AdditionalScorePromotion VALUES (1, 0.2, date('now', '-1 year'), date('now', '+10 years'));
