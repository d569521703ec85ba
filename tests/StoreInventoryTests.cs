/*
 * Tests stores, store inventory and the stock check that decides whether a product may be added to
 * the cart. Check and Pack are public static so that other test classes can reuse them. Check
 * always asks about store 1 for the given member, purchase type, points and cart. Pack creates a
 * non-original product whose component array is built from id and quantity pairs. Short builds the
 * exact shortage message expected for a given maximum, and the tests set stock with Make.Stock
 * before comparing the message, discount and points that the check returns.
 */
using System.Net.Http.Json;
using NPOI.XSSF.UserModel;
using Welmetro.Entities;

namespace Welmetro.Tests;

[Collection("Api")]
public class StoreInventoryTests(Api api)
{
    private const string S = "/api/StoreInventory/";

    /// <summary>
    /// Message is "Ok" when the product may be added and otherwise the refusal text. productStore
    /// carries the product with the points computed for this member.
    /// </summary>
    public static Task<CalulatedStock> Check(Api api, int product, int quantity, int user = 0, int type = 1, double points = 0, object cart = null) =>
        api.Post<CalulatedStock>(S + "GetStockForProductAndStore",
            new { productId = product, storeId = 1, quantity, userId = user, typePurchaseId = type, points, minimalDetailProductCart = cart });

    /// <summary>
    /// Pack(api, "", (3, 1), (4, 2)) sends
    /// [{"productId":3,"quantity":1},{"productId":4,"quantity":2}]; with no parts it sends [].
    /// </summary>
    public static async Task<int> Pack(Api api, string code = "", params (int Id, int Quantity)[] parts) =>
        await Make.Product(api, original: false, code: code,
            productPackageJson: "[" + string.Join(",", parts.Select(p => $"{{\"productId\":{p.Id},\"quantity\":{p.Quantity}}}")) + "]");

    private static string Short(int n) => $"Actualmente no contamos con Stock suficiente del producto, la cantida máxima permitida es de: {n} unidad(es)";

    [Fact]
    public async Task StoresListsWholesalerAndProfile()
    {
        var shop = await api.Get<List<StoresForShopping>>("/api/Store/GetStoresForShopping");
        // Store 2 must be listed as a wholesaler, and the admin list must hold as many stores as
        // the shopping list.
        Assert.Contains(shop, s => s.StoreId == 2 && s.IsWholesale);
        Assert.Equal(shop.Count, (await api.Get<List<StoresForShopping>>("/api/Store/GetStoresForAdmin")).Count);
        var index = await api.Post<InformationWholesale>("/api/Store/GetIndexInformationWholesale", new { storeId = 2 });
        Assert.Equal((2, "Mayorista Norte", 500.0), (index.StoreId, index.StoreName, index.Amount));
        var profile = await api.Post<InformationWholesaleProfile>("/api/Store/GetInformationWholesaleProfile", new { storeId = 2 });
        (profile.Phone, profile.Mail, profile.Ruc) = ("988", "m@w.pe", "2055");
        // Only phone, mail and Ruc change, so the store name must read back as it was.
        Assert.True(await api.Post<bool>("/api/Store/UpdateInformationWholesaleProfile", profile));
        var read = await api.Post<InformationWholesaleProfile>("/api/Store/GetInformationWholesaleProfile", new { storeId = 2 });
        Assert.Equal(("Mayorista Norte", "988", "m@w.pe", "2055"), (read.StoreName, read.Phone, read.Mail, read.Ruc));
    }

    [Fact]
    public async Task InventoryPagesShowStockSetByAdmin()
    {
        var name = Make.Unique("Inv");
        var product = await Make.Product(api, name);
        await Make.Stock(api, 1, product, 7);
        var page = await api.Post<GetDetailStoreInventoryForAdminPagination>(S + "GetDetailStoreInventoryByStoreId", new { number = 1, size = 10, storeId = 1, productName = name });
        var row = Assert.Single(page.DetailStoreInventoryForAdmin);
        Assert.Equal((7, true, name), (row.Quantity, row.FreeStock, row.ProductName));
        // One row changed returns 1: 7 + 3 − 1 leaves 9, with free stock turned off. An unknown id
        // of -1 returns 0.
        Assert.Equal(1, await api.Post<int>(S + "UpdateStockForAdmin", new { storeInventoryId = row.StoreInventoryId, increase = 3, decrease = 1, freeStock = false }));
        Assert.Equal(0, await api.Post<int>(S + "UpdateStockForAdmin", new { storeInventoryId = -1, increase = 3 }));
        var all = await api.Post<GetDetailStoreInventoryForAdminPagination>(S + "GetDetailStoreInventoryForAdminPagination", new { number = 1, size = 1, productName = name });
        // With size 1, two inventory rows match the name, and the first must be the row just
        // updated.
        Assert.Equal(2, all.TotalPages);
        var first = Assert.Single(all.DetailStoreInventoryForAdmin);
        Assert.Equal((row.StoreInventoryId, 9, false), (first.StoreInventoryId, first.Quantity, first.FreeStock));
        // Exactly one store must match "Mayorista", and it must list at least one product.
        var stores = await api.Post<GetStoreInventoryForAdminPagination>(S + "GetStoreInventoryForAdminPagination", new { number = 1, size = 10, storeName = "Mayorista" });
        Assert.True(Assert.Single(stores.StoreInventoryForAdmin).Products > 0);
        var client = api.CreateClient();
        // The response body is used as is for the report's file name.
        var file = await (await client.PostAsJsonAsync(S + "GenerateStoreInventoryReport", new { storeId = 1 })).Content.ReadAsStringAsync();
        var sheet = new XSSFWorkbook(await client.GetStreamAsync("/StaticFiles/ReportStoreInventory/" + file)).GetSheetAt(0);
        Assert.Equal(("Producto", "Cantidad"), (sheet.GetRow(0).GetCell(0).StringCellValue, sheet.GetRow(0).GetCell(1).StringCellValue));
        // Rows 1 to LastRowNum skip the header, and one of them must carry the product name with 9
        // units.
        Assert.Contains(Enumerable.Range(1, sheet.LastRowNum).Select(sheet.GetRow), r => r.GetCell(0).StringCellValue == name && r.GetCell(1).NumericCellValue == 9);
    }

    [Fact]
    public async Task StockLimitsOnlyWithFreeStock()
    {
        var user = await Make.Member(api);
        var product = await Make.Product(api);
        await Make.Stock(api, 1, product, 5);
        // With free stock of 5, asking for 6 is refused with a maximum of 5, while 5 passes.
        Assert.Equal(Short(5), (await Check(api, product, 6, user)).Message);
        Assert.Equal("Ok", (await Check(api, product, 5, user)).Message);
        // The warehouse check gives the same shortage message and still returns the product.
        var warehouse = await api.Post<CalulatedStock>(S + "GetStockForWarehouse", new { productId = product, storeId = 1, quantity = 6 });
        Assert.Equal((Short(5), product), (warehouse.Message, warehouse.productStore.ProductId));
        // With free stock turned off and 0 units, even 100 units pass.
        await Make.Stock(api, 1, product, 0, freeStock: false);
        Assert.Equal("Ok", (await Check(api, product, 100, user)).Message);
    }

    [Fact]
    public async Task PackNeedsEachComponentTimesItsQuantity()
    {
        var user = await Make.Member(api);
        int a = await Make.Product(api), b = await Make.Product(api);
        await Make.Stock(api, 1, a, 10);
        await Make.Stock(api, 1, b, 3);
        var pack = await Pack(api, "", (a, 1), (b, 2));
        // b has 3 units and each pack uses 2, so one pack passes and two packs, needing 4, are
        // refused; a has 10 and does not limit.
        Assert.Equal("Ok", (await Check(api, pack, 1, user)).Message);
        Assert.Equal("Lo sentimos, actualmente no contamos con Stock suficiente del producto.", (await Check(api, pack, 2, user)).Message);
    }

    [Fact]
    public async Task DiscountComesFromPackageOrTypeAndPointsGainPercentage()
    {
        var user = await Make.Member(api);
        var product = await Make.Product(api, networkPoints: 10);
        var plain = await Make.Product(api, networkPoints: 10, category: "No Discount");
        await Make.SetMember(api, user, package: "3");
        // Package "3" gives a 0.3 discount, and the product keeps its 10 network points on type 1.
        var first = await Check(api, product, 1, user);
        Assert.Equal((0.3, 10.0), (first.discountClient, first.productStore.NetworkPoints));
        await Make.SetMember(api, user, "Active");
        // As an Active member on type 2, the discount is 0.25 and points rise from 10 to 12, a 20
        // percent gain. The No Discount category keeps that gain but drops the discount to 0.
        var repeat = await Check(api, product, 1, user, 2);
        Assert.Equal((0.25, 12.0), (repeat.discountClient, repeat.productStore.NetworkPoints));
        var none = await Check(api, plain, 1, user, 2);
        Assert.Equal((0.0, 12.0), (none.discountClient, none.productStore.NetworkPoints));
        // Type 1 is no longer available to the Active member.
        Assert.Equal("El tipo de compra no está disponible para este usuario", (await Check(api, product, 1, user, 1)).Message);
    }

    [Fact]
    public async Task PuntaSalNeeds150PointsInThePeriod()
    {
        var user = await Make.Member(api);
        var part = await Make.Product(api);
        await Make.Stock(api, 1, part, 50);
        var pack = await Pack(api, "PUNTASAL", (part, 1));
        Assert.Equal("Lo sentimos, no cumple con los requisitos para adquirir este producto.", (await Check(api, pack, 1, user)).Message);
        // Per the test's name, buying 150 points of the component in the period turns the refusal
        // for the PUNTASAL pack into Ok.
        await Make.Buy(api, user, part, 150);
        Assert.Equal("Ok", (await Check(api, pack, 1, user)).Message);
    }
}
