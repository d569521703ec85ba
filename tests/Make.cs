/*
 * Builders that create test data through the public API, not through SQL, each asserting success
 * so that a failed setup stops the test where it happened. Unique stamps names and documents so
 * that test classes sharing one database do not collide; Product depends on this, because it finds
 * its new id by name with Single. Member and Product return new ids, while SetMember, Buy and
 * Stock change records that already exist.
 */
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Tests;

public static class Make
{
    private static int next;

    /// <summary>
    /// Interlocked keeps the counter unique under parallel tests. For example, Unique("D") may give
    /// D7 followed by six hex characters of a fresh GUID.
    /// </summary>
    public static string Unique(string prefix) => $"{prefix}{Interlocked.Increment(ref next)}{Guid.NewGuid().ToString("N")[..6]}";

    public static async Task<int> Member(Api api, int patron = 0, string names = null)
    {
        var document = Unique("D");
        var saved = await api.Post<ResponseSaveUser>("/api/User/RegisterUser", new
        {
            Document = document, TypeDocument = "DNI", Names = names ?? Unique("Name"), LastName = "Perez", Password = "secret",
            Mail = document + "@mail.test", Address = "Calle 1", CountryId = 1, DepartmentId = 15, ProvinceId = 1501, DistrictId = 150101,
            Phone = "999000111", Ubigeo = "150101", BirthDate = "1990-05-01", RecognitionName = "Socio", StoreId = 1, Patron = patron
        });
        // A Status of false fails the test with the server's Message as the reason.
        Assert.True(saved.Status, saved.Message);
        return saved.UserId;
    }

    public static async Task<int> Product(Api api, string name = null, double price = 10, double networkPoints = 10, string category = "Galletas",
        string productPackageJson = "", bool original = true, bool active = true, string code = "")
    {
        name ??= Unique("Product");
        Assert.True(await api.Post<bool>("/api/Product/SaveProduct", new
        {
            productName = name, description = "Caja", imageName = "caja.png", price, category, activationPoints = networkPoints, networkPoints,
            pointsWholesale = networkPoints / 2, discount = 0, isOriginalProduct = original, multipack = 1, active, wholesaleVisualisable = true,
            productPackageJson, codeGalletix = code
        }));
        // SaveProduct answers only a bool, so the new id is found by searching for its name;
        // Single throws if this finds no match or several.
        var found = await api.Post<List<ProductAutocomplete>>("/api/Product/GetDropDownProduct", new { productName = name });
        return found.Single().ProductId;
    }

    public static async Task SetMember(Api api, int id, string status = null, string package = null)
    {
        var detail = await api.Post<UserDetailForAdmin>("/api/User/GetUserDetailForAdmin", new { userId = id });
        (detail.AccountStatus, detail.PackageId) = (status ?? detail.AccountStatus, package ?? detail.PackageId);
        Assert.True(await api.Post<bool>("/api/User/UpdateUserForAdmin", detail));
    }

    public static async Task Buy(Api api, int user, int product, double points, int type = 1, int store = 1, int quantity = 1, bool pay = true)
    {
        var saved = await api.Post<ResponseSavePurchase>("/api/Purchases/SavePurchase", new
        {
            UserId = user, TypePurchaseId = type, StoreId = store, GrossAmount = 10, NetAmount = 10, RealPoints = points, Quantity = quantity,
            StatusPurchase = "Pendiente", TypePayment = "Deposito", purchaseDetail = new[] { new { ProductId = product, ProductName = "P", Quantity = quantity,
                SubtotalPoints = points, SubtotalGrossAmount = 10, SubtotalPointsNetwork = points, SubtotalNetAmount = 10 } }
        });
        Assert.True(saved.Status, saved.Message);
        if (!pay) return;
        // The new purchase is taken to be the one with the highest PurchaseId among the first 100
        // rows of the user's purchases.
        var mine = await api.Post<GetPurchasesByUserPagination>("/api/Purchases/PurchasesByUserPagination", new { number = 1, size = 100, userId = user });
        await api.Post("/api/Purchases/SavePaymentDeposit",
            new { PurchaseId = mine.PurchasesByUsers.Max(p => p.PurchaseId), Bank = "BCP", OperatingNumber = "7", ImageUrl = "v.png", PaymentDate = DateTime.Now });
    }

    public static async Task Stock(Api api, int storeId, int productId, int quantity, bool freeStock = true)
    {
        var page = await api.Post<GetDetailStoreInventoryForAdminPagination>("/api/StoreInventory/GetDetailStoreInventoryByStoreId",
            new { number = 1, size = 1000, storeId });
        var row = page.DetailStoreInventoryForAdmin.Single(r => r.ProductId == productId);
        // The route works in deltas, so the gap to the wanted quantity goes to increase or
        // decrease. For example, current 3 and wanted 20 gives increase 17, decrease 0; current 20
        // and wanted 5 gives increase 0, decrease 15.
        Assert.Equal(1, await api.Post<int>("/api/StoreInventory/UpdateStockForAdmin", new
        {
            storeInventoryId = row.StoreInventoryId, freeStock,
            increase = Math.Max(0, quantity - row.Quantity), decrease = Math.Max(0, row.Quantity - quantity)
        }));
    }
}
