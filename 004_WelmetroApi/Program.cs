/*
 * Boots the HTTP API. It copies the connection string into a static setting, registers the
 * data-access classes under their interfaces and the Manager classes as themselves, one instance
 * per request, and then builds the app. Before mapping routes, it makes sure the StaticFiles
 * report folders exist and serves that folder under /StaticFiles. Each route is a thin lambda: the
 * container supplies the Manager, POST routes bind one request object from the JSON body, the two
 * GETs with userId read it from the query string, and the Manager's return value is written as the
 * response. The public partial Program declaration at the end lets the test project name the class
 * in WebApplicationFactory<Program>.
 */
using Microsoft.Extensions.FileProviders;
using Welmetro.CrossCutting;
using Welmetro.Data;
using Welmetro.Domain;
using Welmetro.Entities;
using Welmetro.Entities.Request;

var builder = WebApplication.CreateBuilder(args);
// The value is held in a static, not in the container, so every host in this process sees the last
// value set. The tests' Api factory supplies this key as a temp SQLite file plus a Procedures
// folder.
AppSettings.DefaultConnection = builder.Configuration.GetConnectionString("DefaultConnection");

// Each class in the data assembly whose name ends in DAL is registered as scoped under every
// interface it implements. A DAL with no interface gets no registration, and where two implement
// one interface, the later registration is the one injected.
foreach (var type in typeof(TypePaymentDAL).Assembly.GetTypes().Where(t => t.IsClass && t.Name.EndsWith("DAL")))
    foreach (var contract in type.GetInterfaces())
        builder.Services.AddScoped(contract, type);
// Managers are registered as their own concrete types, which is what the route lambdas below ask
// for; scoped means one instance per HTTP request.
foreach (var type in typeof(TypePaymentManager).Assembly.GetTypes().Where(t => t.IsClass && t.Name.EndsWith("Manager")))
    builder.Services.AddScoped(type);

// All service registrations have to come before Build, because the service collection is read-only
// afterwards.
var app = builder.Build();

// The path is taken from the process working directory at startup, not from the content root, so
// where the folder lands depends on where the process was launched.
var staticFiles = Path.Combine(Directory.GetCurrentDirectory(), "StaticFiles");
// CreateDirectory also creates StaticFiles itself and does nothing for folders that already exist.
// This matters because the physical file provider below throws if its root folder is missing.
foreach (var folder in new[] { "ReportTravelPoints", "ReportUser", "ReportPurchases", "ReportDetailPurchases", "ReportStoreInventory", "ReportCommission" })
    Directory.CreateDirectory(Path.Combine(staticFiles, folder));
// A file saved as StaticFiles/ReportUser/{name} is served at /StaticFiles/ReportUser/{name}. Files
// whose extension the default content-type map does not know are not served.
app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(staticFiles), RequestPath = "/StaticFiles" });

// Wholesale order routes. The tests drive one order through save, approve, pay, ship and delete.
// Approve, ship and delete share one body type, which the tests fill with only wholesaleOrderId.
app.MapPost("/api/OrderWholesale/SaveOrder", (OrderWholesaleManager manager, RequestOrderWholesale request) => manager.SaveOrder(request));
app.MapPost("/api/OrderWholesale/GetWholesaleOrderHistorical", (OrderWholesaleManager manager, RequestOrderWholesaleByStore request) => manager.GetWholesaleOrderHistorical(request));
app.MapPost("/api/OrderWholesale/GetWholesaleOrderForAdmin", (OrderWholesaleManager manager, RequestOrderWholesaleByAdmin request) => manager.GetWholesaleOrderForAdmin(request));
app.MapPost("/api/OrderWholesale/GetDetailWholesaleOrder", (OrderWholesaleManager manager, RequestOrderWholesaleDetailByOrderWholesaleId request) => manager.GetDetailWholesaleOrder(request));
app.MapPost("/api/OrderWholesale/DeleteOrderWholesale", (OrderWholesaleManager manager, RequestOrderWholesaleId request) => manager.DeleteOrderWholesale(request));
app.MapPost("/api/OrderWholesale/ApproveOrderWholesale", (OrderWholesaleManager manager, RequestOrderWholesaleId request) => manager.ApproveOrderWholesale(request));
app.MapPost("/api/OrderWholesale/SavePaymentDepositWholesale", (OrderWholesaleManager manager, RequestSavePaymentDepositWholesale request) => manager.SavePaymentDepositWholesale(request));
app.MapPost("/api/OrderWholesale/ApproveShippingStatus", (OrderWholesaleManager manager, RequestOrderWholesaleId request) => manager.ApproveShippingStatus(request));
app.MapGet("/api/Package/GetAllPackagesForUserEdit", (PackageManager manager) => manager.GetAllPackagesForUserEdit());
// The tests read SaveProduct's reply as a bool, then find the new product's id by name through
// GetDropDownProduct.
app.MapPost("/api/Product/ProductsPagination", (ProductManager manager, RequestProductPagination request) => manager.ProductsPagination(request));
app.MapPost("/api/Product/ProductsByNamePagination", (ProductManager manager, RequestProductByNamePagination request) => manager.ProductsByNamePagination(request));
app.MapPost("/api/Product/GetProductForAdminPagination", (ProductManager manager, RequestProductForAdmin request) => manager.GetProductForAdminPagination(request));
app.MapPost("/api/Product/GetProductForEdit", (ProductManager manager, RequestGetProductForEdit request) => manager.GetProductForEdit(request));
app.MapPost("/api/Product/SaveProduct", (ProductManager manager, SaveProduct request) => manager.SaveProduct(request));
app.MapPost("/api/Product/UpdateProduct", (ProductManager manager, ProductEdit request) => manager.UpdateProduct(request));
app.MapPost("/api/Product/ProductsWholesalePagination", (ProductManager manager, RequestProductWholesalePagination request) => manager.ProductsWholesalePagination(request));
app.MapPost("/api/Product/GetDropDownProduct", (ProductManager manager, RequestProductAutocomplete request) => manager.GetDropDownProduct(request));
// Detail and delete take the same id-only body, while insert and update each have their own.
app.MapPost("/api/Promotion/GetPromotionAmount45Admin", (PromotionManager manager, RequestPromotionAmount45ForAdmin request) => manager.GetPromotionAmount45Admin(request));
app.MapPost("/api/Promotion/GetDetailPromotionAmount45", (PromotionManager manager, RequestPromotionAmountId request) => manager.GetDetailPromotionAmount45(request));
app.MapPost("/api/Promotion/InsertPromotionAmount45", (PromotionManager manager, RequestInsertPromotionAmount45 request) => manager.InsertPromotionAmount45(request));
app.MapPost("/api/Promotion/UpdatePromotionAmount45", (PromotionManager manager, RequestUpdatePromotionAmount45 request) => manager.UpdatePromotionAmount45(request));
app.MapPost("/api/Promotion/DeletePromotionAmount45", (PromotionManager manager, RequestPromotionAmountId request) => manager.DeletePromotionAmount45(request));
// Make.Buy calls SavePurchase, lists the user's purchases to find the new id, then posts
// SavePaymentDeposit for it.
app.MapPost("/api/Purchases/SavePurchase", (PurchasesManager manager, RequestPurchases request) => manager.SavePurchase(request));
app.MapPost("/api/Purchases/PurchasesByUserPagination", (PurchasesManager manager, RequestPurchasesByUser request) => manager.PurchasesByUserPagination(request));
app.MapPost("/api/Purchases/DetailPurchasesByPurchasePagination", (PurchasesManager manager, RequestDetailPurchasesByPurchase request) => manager.DetailPurchasesByPurchasePagination(request));
app.MapPost("/api/Purchases/DeletePurchase", (PurchasesManager manager, RequestDeletePurchase request) => manager.DeletePurchase(request));
app.MapPost("/api/Purchases/SavePaymentDeposit", (PurchasesManager manager, RequestPaymentDeposit request) => manager.SavePaymentDeposit(request));
app.MapPost("/api/Purchases/GetPurchaseForAdminPagination", (PurchasesManager manager, RequestPurchaseForAdmin request) => manager.GetPurchaseForAdminPagination(request));
app.MapPost("/api/Purchases/GetEditPurchaseAdmin", (PurchasesManager manager, RequestEditPurchaseAndDetail request) => manager.GetEditPurchaseAdmin(request));
app.MapPost("/api/Purchases/GetPurchaseDetailForAdmin", (PurchasesManager manager, RequestEditPurchaseAndDetail request) => manager.GetPurchaseDetailForAdmin(request));
app.MapPost("/api/Purchases/UpdatePurchase", (PurchasesManager manager, RequestUpdatePurchaseAdmin request) => manager.UpdatePurchase(request));
// Both purchase report routes take the same filter body.
app.MapPost("/api/Purchases/GetPurchaseForReport", (PurchasesManager manager, RequestPurchaseForReport request) => manager.GetPurchaseForReport(request));
app.MapPost("/api/Purchases/GetDetailPurchaseForReport", (PurchasesManager manager, RequestPurchaseForReport request) => manager.GetDetailPurchaseForReport(request));
app.MapPost("/api/Purchases/GetPurchasesByWholesale", (PurchasesManager manager, RequestPurchaseByWholesale request) => manager.GetPurchasesByWholesale(request));
app.MapPost("/api/Purchases/ApprobeShippingStatusPurchase", (PurchasesManager manager, RequestPurchaseId request) => manager.ApprobeShippingStatusPurchase(request));
// UpdateStockForAdmin takes increase and decrease amounts against one storeInventoryId, and the
// tests expect it to answer 1. The two stock queries share one body type, as do the two detail
// listings.
app.MapPost("/api/StoreInventory/GetStockForProductAndStore", (StoreInventoryManager manager, RequestStoreInventory request) => manager.GetStockForProductAndStore(request));
app.MapPost("/api/StoreInventory/GetStockForWarehouse", (StoreInventoryManager manager, RequestStoreInventory request) => manager.GetStockForWarehouse(request));
app.MapPost("/api/StoreInventory/GetStoreInventoryForAdminPagination", (StoreInventoryManager manager, RequestStoreInventoryForAdmin request) => manager.GetStoreInventoryForAdminPagination(request));
app.MapPost("/api/StoreInventory/GetDetailStoreInventoryForAdminPagination", (StoreInventoryManager manager, RequestDetailStoreInventoryForAdmin request) => manager.GetDetailStoreInventoryForAdminPagination(request));
app.MapPost("/api/StoreInventory/GetDetailStoreInventoryByStoreId", (StoreInventoryManager manager, RequestDetailStoreInventoryForAdmin request) => manager.GetDetailStoreInventoryByStoreId(request));
app.MapPost("/api/StoreInventory/UpdateStockForAdmin", (StoreInventoryManager manager, RequestUpdateStockForAdmin request) => manager.UpdateStockForAdmin(request));
app.MapPost("/api/StoreInventory/GenerateStoreInventoryReport", (StoreInventoryManager manager, RequestDetailStoreInventoryForReport request) => manager.GenerateStoreInventoryReport(request));
app.MapGet("/api/Store/GetStoresForShopping", (StoreManager manager) => manager.GetStoresForShopping());
app.MapGet("/api/Store/GetStoresForAdmin", (StoreManager manager) => manager.GetStoresForAdmin());
app.MapPost("/api/Store/GetIndexInformationWholesale", (StoreManager manager, RequestStoreId request) => manager.GetIndexInformationWholesale(request));
app.MapPost("/api/Store/GetInformationWholesaleProfile", (StoreManager manager, RequestStoreId request) => manager.GetInformationWholesaleProfile(request));
app.MapPost("/api/Store/UpdateInformationWholesaleProfile", (StoreManager manager, RequestInformationWholesaleProfile request) => manager.UpdateInformationWholesaleProfile(request));
// Recalculation, report and period detail all take RequestTravelPointsPeriodId, whose only member
// is the period id.
app.MapPost("/api/TravelPoints/RecalculationTravelPoints", (TravelPointsManager manager, RequestTravelPointsPeriodId request) => manager.RecalculationTravelPoints(request));
app.MapPost("/api/TravelPoints/GetTravelPointsForAdmin", (TravelPointsManager manager, RequestTravelPointsForAdmin request) => manager.GetTravelPointsForAdmin(request));
app.MapPost("/api/TravelPoints/GetReportTravelPoints", (TravelPointsManager manager, RequestTravelPointsPeriodId request) => manager.GetReportTravelPoints(request));
app.MapGet("/api/TravelPointsPeriod/GetTravelPointsPeriodDropDown", (TravelPointsPeriodManager manager) => manager.GetTravelPointsPeriodDropDown());
app.MapPost("/api/TravelPointsPeriod/GetTravelPointsPeriodForAdmin", (TravelPointsPeriodManager manager, RequestTravelPointsPeriodForAdmin request) => manager.GetTravelPointsPeriodForAdmin(request));
app.MapPost("/api/TravelPointsPeriod/GetDetailTravelPointsPeriodForAdmin", (TravelPointsPeriodManager manager, RequestTravelPointsPeriodId request) => manager.GetDetailTravelPointsPeriodForAdmin(request));
app.MapPost("/api/TravelPointsPeriod/InsertTravelPointsPeriod", (TravelPointsPeriodManager manager, RequestInsertTravelPointsPeriod request) => manager.InsertTravelPointsPeriod(request));
app.MapPost("/api/TravelPointsPeriod/UpdateTravelPointsPeriod", (TravelPointsPeriodManager manager, RequestUpdateTravelPointsPeriod request) => manager.UpdateTravelPointsPeriod(request));
app.MapGet("/api/TravelPointsPeriod/GetTravelPointsPeriodActive", (TravelPointsPeriodManager manager) => manager.GetTravelPointsPeriodActive());
app.MapGet("/api/TypePayment/GetTypePayments", (TypePaymentManager manager) => manager.GetTypePayments());
app.MapGet("/api/TypePayment/GetTypePaymentsForEditPurchase", (TypePaymentManager manager) => manager.GetTypePaymentsForEditPurchase());
// userId comes from the query string, as ?userId=5. A missing or non-integer value gets a 400
// response before the manager runs.
app.MapGet("/api/TypePurchase/GetTypePurchases", (TypePurchaseManager manager, int userId) => manager.GetTypePurchases(userId));
app.MapGet("/api/TypePurchase/GetTypePurchasesForEditPurchase", (TypePurchaseManager manager) => manager.GetTypePurchasesForEditPurchase());
// Six recalculation routes and two report routes below share RequestCommissionPeriodId. Each
// recalculation route handles one bonus kind, and no single route here runs them together.
app.MapPost("/api/UserCommission/GetCommissionByUser", (UserCommissionManager manager, RequestUserCommissionByUser request) => manager.GetCommissionByUser(request));
app.MapPost("/api/UserCommission/RecalculationPatronBonus", (UserCommissionManager manager, RequestCommissionPeriodId request) => manager.RecalculationPatronBonus(request));
app.MapPost("/api/UserCommission/RecalculationRetirementBonus", (UserCommissionManager manager, RequestCommissionPeriodId request) => manager.RecalculationRetirementBonus(request));
app.MapPost("/api/UserCommission/RecalculationRTIBonus", (UserCommissionManager manager, RequestCommissionPeriodId request) => manager.RecalculationRTIBonus(request));
app.MapPost("/api/UserCommission/GetUserCommissionForAdmin", (UserCommissionManager manager, RequestUserCommissionForAdmin request) => manager.GetUserCommissionForAdmin(request));
app.MapPost("/api/UserCommission/GetReportNetworkWithCommission", (UserCommissionManager manager, RequestCommissionPeriodId request) => manager.GetReportNetworkWithCommission(request));
app.MapPost("/api/UserCommission/GetReportGeneralCommission", (UserCommissionManager manager, RequestCommissionPeriodId request) => manager.GetReportGeneralCommission(request));
app.MapPost("/api/UserCommission/GetDetailCommissionByCommissionId", (UserCommissionManager manager, RequestCommissionId request) => manager.GetDetailCommissionByCommissionId(request));
app.MapPost("/api/UserCommission/UpdateCommissionUserByCommissionId", (UserCommissionManager manager, RequestUpdateCommissionByCommissionId request) => manager.UpdateCommissionUserByCommissionId(request));
app.MapPost("/api/UserCommission/RecalculationCommissionWholesale", (UserCommissionManager manager, RequestCommissionPeriodId request) => manager.RecalculationCommissionWholesale(request));
app.MapPost("/api/UserCommission/RecalculationTeamBonus", (UserCommissionManager manager, RequestCommissionPeriodId request) => manager.RecalculationTeamBonus(request));
app.MapPost("/api/UserCommission/RecalculationSchoolBonus", (UserCommissionManager manager, RequestCommissionPeriodId request) => manager.RecalculationSchoolBonus(request));
// Make.Member registers users here and reads the new UserId from the reply.
app.MapPost("/api/User/RegisterUser", (UserManager manager, RequestUser request) => manager.RegisterUser(request));
// Uses the same query-string binding as GetTypePurchases: ?userId=5.
app.MapGet("/api/User/GetUserProfile", (UserManager manager, int userId) => manager.GetUserProfile(userId));
app.MapPost("/api/User/UpdateUserProfile", (UserManager manager, RequestUpdateUserProfile request) => manager.UpdateUserProfile(request));
app.MapPost("/api/User/UpdatePassword", (UserManager manager, RequestUpdatePassword request) => manager.UpdatePassword(request));
app.MapPost("/api/User/GetUserForAdminPagination", (UserManager manager, RequestUserForAdmin request) => manager.GetUserForAdminPagination(request));
// The tests fetch a user's detail here and post the whole object back to UpdateUserForAdmin.
// RequestUserDetailForAdmin adds nothing to UserDetailForAdmin, so the same JSON binds to both.
app.MapPost("/api/User/GetUserDetailForAdmin", (UserManager manager, RequestGetUserProfile request) => manager.GetUserDetailForAdmin(request));
app.MapPost("/api/User/UpdateUserForAdmin", (UserManager manager, RequestUserDetailForAdmin request) => manager.UpdateUserForAdmin(request));
app.MapPost("/api/User/GetDropDownPatrons", (UserManager manager, RequestGetDropDownPatron request) => manager.GetDropDownPatrons(request));
app.MapPost("/api/User/DeleteUser", (UserManager manager, RequestDeleteUser request) => manager.DeleteUser(request));
app.MapGet("/api/User/GetUserForReport", (UserManager manager) => manager.GetUserForReport());

// Under the tests' WebApplicationFactory everything above still runs, so the folders are created
// and the routes mapped for the in-memory server as well.
app.Run();

public partial class Program { }
