/*
 * End-to-end tests of the wholesale order routes on the shared database. Every order is placed for
 * store 2 from warehouse 1, and the products are stocked in store 1's inventory. Helpers wrap the
 * routes: Save places an order, History and Lines page the order list and an order's lines, Latest
 * reads the first page of orders newest first, and Stock reads store 1's current quantity. Because
 * other tests write to the same tables, each test makes its own products and picks out its orders
 * by id or position.
 */
using Welmetro.Entities;

namespace Welmetro.Tests;

[Collection("Api")]
public class OrderWholesaleTests(Api api)
{
    private const string R = "/api/OrderWholesale/";

    /// <summary>
    /// Totals come from the lines: net is their sum, gross is twice that, and quantity is the sum
    /// of the quantities. For example, lines (a,10,1000) and (b,2,600) give net 1600, gross 3200
    /// and quantity 12.
    /// </summary>
    private Task<ResponseOrderWholesale> Save(int type, params (int p, int q, double net)[] lines) =>
        api.Post<ResponseOrderWholesale>(R + "SaveOrder", new
        {
            warehouseId = 1, storeId = 2, typePurchaseWholesaleId = type, typePayment = "Deposito", statusPurchase = "Pendiente",
            netAmount = lines.Sum(l => l.net), grossAmount = lines.Sum(l => l.net * 2), quantity = lines.Sum(l => l.q),
            orderWholesaleDetail = lines.Select(l => new { productId = l.p, quantity = l.q, subtotalNetAmount = l.net, subtotalGrossAmount = l.net * 2 })
        });

    private Task<GetWholesaleOrderHistoricalPagination> History(int number, int size) =>
        api.Post<GetWholesaleOrderHistoricalPagination>(R + "GetWholesaleOrderHistorical", new { number, size, storeId = 2 });

    private async Task<List<OrderWholesaleHistorical>> Latest(int n) => (await History(1, n)).OrderWholesaleHistoricals;

    private Task<GetDetailOrderWholesalePagination> Lines(int id, int number = 1, int size = 50) =>
        api.Post<GetDetailOrderWholesalePagination>(R + "GetDetailWholesaleOrder", new { number, size, wholesaleOrderId = id });

    private async Task<int> Stocked(int qty)
    {
        var p = await Make.Product(api);
        await Make.Stock(api, 1, p, qty);
        return p;
    }

    private async Task<int> Stock(int p) => (await api.Post<GetDetailStoreInventoryForAdminPagination>("/api/StoreInventory/GetDetailStoreInventoryByStoreId",
        new { number = 1, size = 1000, storeId = 1 })).DetailStoreInventoryForAdmin.Single(r => r.ProductId == p).Quantity;

    [Fact]
    public async Task SaldoAboveAmountIsSplitIntoPackageAndBalance()
    {
        // Store 2 has 500 available, the value the finally restores. Product a costs 100 net per
        // unit, so the 1600 ordered splits into 5 units of a (500) as a type-1 package paid from
        // the balance, and the remaining 1100 (5 of a plus 2 of b, 7 units) as a type-2 deposit
        // order.
        int a = await Stocked(20), b = await Stocked(20);
        Assert.True((await Save(2, (a, 10, 1000), (b, 2, 600))).Status);
        var two = await Latest(2);
        // The package is saved first, so the newer balance order comes first in the list.
        var (balance, package) = (two[0], two[1]);
        Assert.Equal((1, "Saldo Disponible", "Evaluación", 500d, 1000d, 5), (package.TypePurchaseWholesaleId, package.TypePayment, package.StatusPurchase, package.NetAmount, package.GrossAmount, package.Quantity));
        Assert.Equal((2, "Deposito", "Pendiente", 1100d, 7), (balance.TypePurchaseWholesaleId, balance.TypePayment, balance.StatusPurchase, balance.NetAmount, balance.Quantity));
        var lines = (await Lines(package.WholesaleOrderId)).OrderWholesaleDetailByWholesaleOrderIds.Single();
        Assert.Equal((a, 5, 500d), (lines.ProductId, lines.Quantity, lines.SubtotalNetAmount));
        var rest = (await Lines(balance.WholesaleOrderId)).OrderWholesaleDetailByWholesaleOrderIds;
        Assert.Equal(new[] { (a, 5, 500d, 1000d), (b, 2, 600d, 1200d) }, rest.Select(l => (l.ProductId, l.Quantity, l.SubtotalNetAmount, l.SubtotalGrossAmount)));
        // Stock falls by everything ordered across both orders: a goes from 20 to 10 and b from 20
        // to 18.
        Assert.Equal(10, await Stock(a));
        Assert.Equal(18, await Stock(b));
        // With store 2's amount at 0 nothing can be covered, so the type-2 order stays whole and
        // no package order appears between it and the earlier balance order. The finally restores
        // 500 so that later tests start from the same amount.
        api.Sql("UPDATE Stores SET Amount = 0 WHERE StoreId = 2");
        try
        {
            Assert.True((await Save(2, (a, 1, 100))).Status);
            two = await Latest(2);
            Assert.Equal((2, 100d, 1, balance.WholesaleOrderId), (two[0].TypePurchaseWholesaleId, two[0].NetAmount, two[0].Quantity, two[1].WholesaleOrderId));
        }
        finally { api.Sql("UPDATE Stores SET Amount = 500 WHERE StoreId = 2"); }
    }

    [Fact]
    public async Task SaldoWithinAmountBecomesPackage()
    {
        // An order of 100 net fits within the 500, so it comes back as a single type-1 order. It
        // keeps Deposito as its payment type, unlike the package in the split case.
        var p = await Stocked(5);
        Assert.True((await Save(2, (p, 2, 100))).Status);
        var o = (await Latest(1)).Single();
        Assert.Equal((1, "Deposito", 100d, 2), (o.TypePurchaseWholesaleId, o.TypePayment, o.NetAmount, o.Quantity));
        Assert.Equal(p, (await Lines(o.WholesaleOrderId)).OrderWholesaleDetailByWholesaleOrderIds.Single().ProductId);
    }

    [Fact]
    public async Task ShortStockIsRefusedAndNothingSaved()
    {
        var p = await Stocked(3);
        // The newest id is read before the call, so that an unchanged value afterwards shows the
        // refused order saved nothing.
        var last = (await Latest(1)).FirstOrDefault()?.WholesaleOrderId;
        // Asking for 5 units with 3 in stock fails, and the message ends with the count that is
        // available.
        var r = await Save(1, (p, 5, 50));
        Assert.False(r.Status);
        Assert.EndsWith("la cantida máxima permitida es de: 3 unidad(es)", r.Message);
        Assert.Equal(last, (await Latest(1)).FirstOrDefault()?.WholesaleOrderId);
        Assert.Equal(3, await Stock(p));
    }

    [Fact]
    public async Task HistoricalAndLinesArePaged()
    {
        // Two orders are saved: the older has lines for a and b, the newest only for a. With one
        // order per page, page 2 holds the older order, and with one line per page its lines span
        // 2 pages, with b on page 2.
        int a = await Stocked(9), b = await Stocked(9);
        await Save(1, (a, 1, 10), (b, 1, 10));
        await Save(1, (a, 1, 10));
        var page2 = await History(2, 1);
        Assert.True(page2.TotalPages >= 2);
        Assert.Equal((await Latest(2))[1].WholesaleOrderId, page2.OrderWholesaleHistoricals.Single().WholesaleOrderId);
        var id = page2.OrderWholesaleHistoricals[0].WholesaleOrderId;
        var l2 = await Lines(id, 2, 1);
        Assert.Equal((2, b), (l2.TotalPages, l2.OrderWholesaleDetailByWholesaleOrderIds.Single().ProductId));
    }

    [Fact]
    public async Task AdminListFiltersByStoreNameAndDates()
    {
        await Save(1, (await Stocked(5), 1, 10));
        var id = (await Latest(1))[0].WholesaleOrderId;
        // Dates go as dd/MM/yyyy strings. The part "orte" finds the order under Mayorista Norte,
        // "Central" does not, and a range in 2000 gives 0 pages.
        var today = DateTime.Now.ToString("dd/MM/yyyy");
        async Task<GetWholesaleOrderForAdminPagination> Admin(string name, string start, string end) =>
            await api.Post<GetWholesaleOrderForAdminPagination>(R + "GetWholesaleOrderForAdmin",
                new { number = 1, size = 5, storeName = name, startDateString = start, endDateString = end });
        var hit = await Admin("orte", today, today);
        Assert.Equal("Mayorista Norte", hit.OrderWholesaleForAdmins.Single(o => o.WholesaleOrderId == id).StoreName);
        Assert.True(hit.TotalPages >= 1);
        Assert.DoesNotContain((await Admin("Central", "", "")).OrderWholesaleForAdmins, o => o.WholesaleOrderId == id);
        var old = await Admin("", "01/01/2000", "31/12/2000");
        // No matching rows gives TotalPages 0, not 1.
        Assert.Equal(0, old.TotalPages);
    }

    [Fact]
    public async Task OrderIsApprovedPaidShippedAndDeleted()
    {
        await Save(1, (await Stocked(5), 1, 10));
        var id = (await Latest(1))[0].WholesaleOrderId;
        var order = new { wholesaleOrderId = id };
        Assert.True((await api.Post<ResponseOrderWholesale>(R + "ApproveOrderWholesale", order)).Status);
        var pay = new { wholesaleOrderId = id, paymentDate = "03/05/2024", bank = "BCP", imageUrl = "v.png", operatingNumber = "77" };
        Assert.True((await api.Post<ResponseOrderWholesale>(R + "SavePaymentDepositWholesale", pay)).Status);
        // The with expression copies the anonymous object and changes only paymentDate, so the
        // same payment in the 2024-05-03 layout is refused.
        Assert.False((await api.Post<ResponseOrderWholesale>(R + "SavePaymentDepositWholesale", pay with { paymentDate = "2024-05-03" })).Status);
        Assert.True((await api.Post<ResponseOrderWholesale>(R + "ApproveShippingStatus", order)).Status);
        var o = (await Latest(1))[0];
        Assert.Equal((id, "Aprobado", "Enviado"), (o.WholesaleOrderId, o.StatusPurchase, o.ShippingStatus));
        // Delete removes the order and its lines: the order drops out of the newest five, and its
        // line listing has 0 pages.
        Assert.True((await api.Post<ResponseOrderWholesale>(R + "DeleteOrderWholesale", order)).Status);
        Assert.DoesNotContain(await Latest(5), x => x.WholesaleOrderId == id);
        Assert.Equal(0, (await Lines(id)).TotalPages);
    }
}
