/*
 * Checks the admin side of purchases: filtered listing, the edit view with paged lines, header
 * updates, shipping approval, the per-store wholesaler list and the Excel reports. Buy creates a
 * fresh member and gives each line its own new product with 50 units in the chosen store. It then
 * saves one pending purchase and finds the purchase id by listing that member's purchases. List
 * and Edit wrap the two read endpoints the assertions use. Report posts a report request, takes
 * the file name the server returns and downloads that workbook from the static files path, reading
 * its first sheet with NPOI.
 */
using System.Net.Http.Json;
using NPOI.XSSF.UserModel;
using Welmetro.Entities;

namespace Welmetro.Tests;

[Collection("Api")]
public class PurchaseAdminTests(Api api)
{
    /// <summary>
    /// Computed once when the class is first used, in the dd/MM/yyyy form in which CreationDate is
    /// returned and the date filters are sent.
    /// </summary>
    private static readonly string Today = DateTime.Now.ToString("dd/MM/yyyy");

    private async Task<(int User, int Purchase)> Buy(int store = 1, string names = null, int patron = 0, int lines = 1)
    {
        var user = await Make.Member(api, patron, names);
        var detail = new List<object>();
        for (var i = 0; i < lines; i++)
        {
            var product = await Make.Product(api);
            await Make.Stock(api, store, product, 50);
            // Every line is quantity 2 with 20 points and 20 of amount, so the header totals grow
            // with lines: two lines give 40 points and quantity 4.
            detail.Add(new { productId = product, quantity = 2, subtotalPoints = 20, subtotalGrossAmount = 20, subtotalNetAmount = 20 });
        }
        var saved = await api.Post<ResponseSavePurchase>("/api/Purchases/SavePurchase", new
        {
            userId = user, typePurchaseId = 1, storeId = store, grossAmount = 20 * lines, netAmount = 20 * lines, realPoints = 20 * lines,
            promotionPoints = 20 * lines, quantity = 2 * lines, statusPurchase = "Pendiente", typePayment = "Deposito", purchaseDetail = detail
        });
        Assert.True(saved.Status, saved.Message);
        // A member created just above has exactly this one purchase, so Single finds it.
        return (user, (await List(new { number = 1, size = 10, userId = user })).PurchaseForAdmin.Single().PurchaseId);
    }

    private Task<GetPurchaseForAdminPagination> List(object filter) =>
        api.Post<GetPurchaseForAdminPagination>("/api/Purchases/GetPurchaseForAdminPagination", filter);

    private Task<EditPurchaseAdmin> Edit(int purchaseId, int number = 1, int size = 10) =>
        api.Post<EditPurchaseAdmin>("/api/Purchases/GetEditPurchaseAdmin", new { number, size, purchaseId });

    [Fact]
    public async Task AdminListShowsThePurchaseWithItsSponsor()
    {
        var sponsorName = Make.Unique("Sponsor");
        // The patron is another fresh member whose names carry the unique marker; store 2 is the
        // store the row must name Mayorista Norte.
        var (user, purchase) = await Buy(2, patron: await Make.Member(api, names: sponsorName));
        var row = (await List(new { number = 1, size = 10, purchaseId = purchase })).PurchaseForAdmin.Single();
        // Patron must show the sponsor's names followed by " Perez", and purchase type 1 must show
        // as Afiliacion.
        Assert.Equal((user, Today, sponsorName + " Perez", "Mayorista Norte", "Afiliacion", "Deposito", "Pendiente", 20.0),
            (row.UserId, row.CreationDate, row.Patron, row.StoreName, row.NameTypePurchase, row.TypePayment, row.ShippingStatus, row.NetAmount));
    }

    [Fact]
    public async Task NameFilterAppliesToCountAndPage()
    {
        var names = Make.Unique("Buyer");
        var first = await Buy(names: names + "A");
        var second = await Buy(names: names + "B");
        // Page 1 filters by the lower-cased marker and page 2 by the original, so the filter must
        // ignore case. The expected order puts the B purchase, saved second, first.
        var page1 = await List(new { number = 1, size = 1, names = names.ToLower() });
        var page2 = await List(new { number = 2, size = 1, names });
        Assert.Equal(2, page1.TotalPages);
        Assert.Equal(new[] { second.Purchase, first.Purchase }, page1.PurchaseForAdmin.Concat(page2.PurchaseForAdmin).Select(p => p.PurchaseId));
    }

    [Fact]
    public async Task DateFilterTakesWholeDays()
    {
        var (user, _) = await Buy();
        var tomorrow = DateTime.Now.AddDays(1).ToString("dd/MM/yyyy");
        // Start and end both set to today must include today's purchase, so the end date has to
        // cover the whole day, not just its midnight.
        Assert.Single((await List(new { number = 1, size = 10, userId = user, startDateString = Today, endDateString = Today })).PurchaseForAdmin);
        var none = await List(new { number = 1, size = 10, userId = user, startDateString = tomorrow });
        // A start date of tomorrow must give zero pages and an empty list rather than one empty
        // page.
        Assert.Equal((0, 0), (none.TotalPages, none.PurchaseForAdmin.Count));
        Assert.Empty((await List(new { number = 1, size = 10, userId = user, endDateString = DateTime.Now.AddDays(-1).ToString("dd/MM/yyyy") })).PurchaseForAdmin);
    }

    [Fact]
    public async Task EditPageAndDetailPageTheLines()
    {
        var (_, purchase) = await Buy(lines: 2);
        // Page size 1 over two lines gives 2 pages, and RealPoints is 40 because Buy sends 20 per
        // line.
        var edit = await Edit(purchase, size: 1);
        Assert.Equal((purchase, "Pendiente", 40.0, 2), (edit.PurchaseId, edit.StatusPurchase, edit.RealPoints, edit.PurchaseDetailPagination.TotalPages));
        var line = Assert.Single(edit.PurchaseDetailPagination.PurchaseDetailForAdmin);
        // The detail endpoint's second page must hold the other line, with Buy's per-line quantity
        // and amounts.
        var page2 = await api.Post<GetPurchaseDetailForAdminPagination>("/api/Purchases/GetPurchaseDetailForAdmin", new { number = 2, size = 1, purchaseId = purchase });
        var other = Assert.Single(page2.PurchaseDetailForAdmin);
        Assert.NotEqual(line.ProductId, other.ProductId);
        Assert.Equal((2, 20.0, 20.0), (other.Quantity, other.SubtotalNetAmount, other.SubtotalPoints));
    }

    [Fact]
    public async Task UpdateStoresTheHeader()
    {
        var (user, purchase) = await Buy();
        var edit = await Edit(purchase);
        // CreationTime goes in as yyyy-MM-dd HH:mm:ss text and must come back unchanged. The list
        // then finds the purchase under that past day and shows only the time part in
        // CreationHour.
        edit.CreationTime = "2020-01-15 09:30:00";
        (edit.RealPoints, edit.StoreId, edit.StatusPurchase, edit.TypePayment) = (55, 2, "Validada", "Canje");
        Assert.True(await api.Post<bool>("/api/Purchases/UpdatePurchase", edit));
        var saved = await Edit(purchase);
        Assert.Equal(("2020-01-15 09:30:00", 55.0, 2, "Validada", "Canje"), (saved.CreationTime, saved.RealPoints, saved.StoreId, saved.StatusPurchase, saved.TypePayment));
        var row = (await List(new { number = 1, size = 10, userId = user, startDateString = "15/01/2020", endDateString = "15/01/2020" })).PurchaseForAdmin.Single();
        Assert.Equal("09:30:00", row.CreationHour);
    }

    [Fact]
    public async Task ShippingApprovalMarksItSent()
    {
        var (_, purchase) = await Buy();
        // The response is not read; the new shipping status is checked through the edit view.
        await api.Post("/api/Purchases/ApprobeShippingStatusPurchase", new { purchaseId = purchase });
        Assert.Equal("Enviado", (await Edit(purchase)).ShippingStatus);
    }

    [Fact]
    public async Task WholesalerPagesOnlyItsStorePurchases()
    {
        var (user, atWholesaler) = await Buy(2);
        var (_, atCentral) = await Buy(1);
        // Size 10000 is meant to put all of store 2's purchases on one page, so exactly one page
        // is expected.
        var page = await api.Post<GetPurchaseByWholesalePagination>("/api/Purchases/GetPurchasesByWholesale", new { number = 1, size = 10000, storeId = 2 });
        Assert.Equal(1, page.TotalPages);
        Assert.Equal(user, page.PurchasesByWholesale.Single(p => p.PurchaseId == atWholesaler).UserId);
        Assert.DoesNotContain(page.PurchasesByWholesale, p => p.PurchaseId == atCentral);
    }

    [Fact]
    public async Task ReportsWriteFilteredPurchasesAndLines()
    {
        var (user, purchase) = await Buy(lines: 2);
        var purchases = await Report("ReportPurchases", "GetPurchaseForReport", user);
        // LastCellNum is one past the last cell index, so 17 means 17 columns. LastRowNum is
        // zero-based, so 1 means a header plus one data row.
        Assert.Equal(17, purchases.GetRow(0).LastCellNum);
        Assert.Equal((1, purchase), (purchases.LastRowNum, (int)purchases.GetRow(1).GetCell(0).NumericCellValue));
        var lines = await Report("ReportDetailPurchases", "GetDetailPurchaseForReport", user);
        Assert.Equal(13, lines.GetRow(0).LastCellNum);
        // The lines report has one row per line of the purchase under the header, and its second
        // column holds the buyer's user id.
        Assert.Equal(2, lines.LastRowNum);
        Assert.Equal(user, (int)lines.GetRow(2).GetCell(1).NumericCellValue);
    }

    private async Task<NPOI.SS.UserModel.ISheet> Report(string folder, string job, int userId)
    {
        var client = api.CreateClient();
        var response = await client.PostAsJsonAsync("/api/Purchases/" + job, new { userId, startDateString = Today, endDateString = Today });
        // The body is the file name as a JSON string, so the surrounding quotes are trimmed before
        // the download path is built.
        var name = (await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync()).Trim('"');
        return new XSSFWorkbook(await client.GetStreamAsync($"/StaticFiles/{folder}/{name}")).GetSheetAt(0);
    }
}
