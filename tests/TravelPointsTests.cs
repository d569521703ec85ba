/*
 * Exercises the travel-points HTTP endpoints end to end: period creation, paging, update, the
 * active period, per-user points, recalculation and the Excel report. Each period is created
 * through the insert endpoint, and its id is then found by searching the admin list for its unique
 * name, so every test relies on insert followed by list. Periods in the listing and report tests
 * start hundreds of days ahead, while the recalculation test starts its periods in the past so
 * that one of them is returned as active. Failure paths are forced by renaming a table with raw
 * SQL, and a finally block always renames it back so later tests see the schema intact.
 */
using System.Net.Http.Json;
using NPOI.XSSF.UserModel;
using Welmetro.Data;
using Welmetro.Entities;

namespace Welmetro.Tests;

[Collection("Api")]
public class TravelPointsTests(Api api)
{
    /// <summary>
    /// P and T are route prefixes for the period controller and the points controller; each call
    /// appends the action name.
    /// </summary>
    private const string P = "/api/TravelPointsPeriod/", T = "/api/TravelPoints/";

    /// <summary>
    /// Formats today plus the offset as an ISO date; for example, Day(-1) is yesterday and Day(400)
    /// is 400 days ahead.
    /// </summary>
    private static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

    /// <summary>
    /// The minimum defaults to 100 points, which the update test later expects on the period it
    /// leaves untouched.
    /// </summary>
    private async Task<int> Period(string name, int from, int to, double minimum = 100)
    {
        Assert.True(await api.Post<bool>(P + "InsertTravelPointsPeriod",
            new { periodName = name, minimumPoints = minimum, startDate = Day(from), endDate = Day(to), status = 1, creationUser = 1 }));
        var page = await api.Post<GetTravelPointsPeriodPagination>(P + "GetTravelPointsPeriodForAdmin", new { number = 1, size = 10, periodName = name });
        // Single needs the name to match exactly one row on the first page of 10; a duplicate
        // name, or a match pushed off that page, makes it throw.
        return page.TravelPointsPeriodForAdmin.Single(p => p.PeriodName == name).TravelPointsPeriodId;
    }

    private Task<DetailTravelPointsPeriodForAdmin> Detail(int id) =>
        api.Post<DetailTravelPointsPeriodForAdmin>(P + "GetDetailTravelPointsPeriodForAdmin", new { TravelPointsPeriodId = id });

    /// <summary>
    /// The total page count is asserted before the rows are returned, and pages defaults to 1, so a
    /// caller expecting two pages or none must pass that number.
    /// </summary>
    private async Task<List<TravelPointsForAdmin>> Points(int period, int userId = 0, string names = null, int number = 1, int size = 10, int pages = 1)
    {
        var page = await api.Post<GetTravelPointsPagination>(T + "GetTravelPointsForAdmin", new { number, size, userId, names, travelPointsPeriodId = period });
        Assert.Equal(pages, page.TotalPages);
        return page.TravelPointsForAdmin;
    }

    [Fact]
    public async Task PeriodsAreListedAndAnUpdateChangesOnlyThePeriodItNames()
    {
        var name = Make.Unique("Trip");
        // Both periods share the unique prefix, so filtering by name finds exactly these two.
        int a = await Period(name + "A", 400, 430), b = await Period(name + "B", 400, 430);
        // Page 2 of size 1 holds the second of the two matches, and the test expects it to be a,
        // the period inserted first.
        var page = await api.Post<GetTravelPointsPeriodPagination>(P + "GetTravelPointsPeriodForAdmin", new { number = 2, size = 1, periodName = name });
        Assert.Equal(2, page.TotalPages);
        Assert.Equal(a, Assert.Single(page.TravelPointsPeriodForAdmin).TravelPointsPeriodId);
        var listed = await api.Get<List<TravelPointsPeriodDropDown>>(P + "GetTravelPointsPeriodDropDown");
        Assert.Contains(listed, p => p.TravelPointsPeriodId == a);

        // status 0 makes period a inactive, which is why a later drops out of the drop-down while
        // b stays in it.
        Assert.True(await api.Post<bool>(P + "UpdateTravelPointsPeriod", new
        {
            travelPointsPeriodId = a, periodName = name + "C", minimumPoints = 250, startDate = Day(401), endDate = Day(420), status = 0, lastModifierUset = 1
        }));
        var changed = await Detail(a);
        Assert.Equal((name + "C", 250.0, 0, DateTime.Today.AddDays(420)), (changed.PeriodName, changed.MinimumPoints, changed.Status, changed.EndDate));
        // b keeps its original name, the default 100 minimum and its start date, which shows the
        // update touched only the row with a's travelPointsPeriodId.
        var other = await Detail(b);
        Assert.Equal((name + "B", 100.0, 1, DateTime.Today.AddDays(400)), (other.PeriodName, other.MinimumPoints, other.Status, other.StartDate));
        listed = await api.Get<List<TravelPointsPeriodDropDown>>(P + "GetTravelPointsPeriodDropDown");
        Assert.DoesNotContain(listed, p => p.TravelPointsPeriodId == a);
        Assert.Contains(listed, p => p.TravelPointsPeriodId == b);

        // With the table renamed, insert and update must both return false rather than fail the
        // request.
        api.Sql("ALTER TABLE TravelPointsPeriods RENAME TO TravelPointsPeriodsAway");
        try
        {
            var period = new { travelPointsPeriodId = b, periodName = name + "D", minimumPoints = 1, startDate = Day(1), endDate = Day(2), status = 1, creationUser = 1 };
            Assert.False(await api.Post<bool>(P + "InsertTravelPointsPeriod", period));
            Assert.False(await api.Post<bool>(P + "UpdateTravelPointsPeriod", period));
        }
        finally { api.Sql("ALTER TABLE TravelPointsPeriodsAway RENAME TO TravelPointsPeriods"); }
    }

    [Fact]
    public async Task ActivePeriodGetsPaidTravelPointsAndRecalculationTwiceKeepsTotals()
    {
        // This period runs from yesterday to 30 days ahead, with a 200-point minimum, so it is the
        // one expected from GetTravelPointsPeriodActive.
        var first = await Period(Make.Unique("Trip"), -1, 30, 200);
        Assert.Equal(first, (await api.Get<TravelPointsPeriod>(P + "GetTravelPointsPeriodActive")).TravelPointsPeriodId);
        var member = await Make.Member(api);
        var product = await Make.Product(api);
        await Make.Stock(api, 1, product, 100);
        await Make.SetMember(api, member, "Active");
        await Make.Buy(api, member, product, 40, type: 3);
        // This 30-point purchase is left unpaid, so only the paid 40 points are expected to count.
        await Make.Buy(api, member, product, 30, type: 3, pay: false);

        var mine = new TravelPointsDAL().GetTravelPointsByUser(member);
        // Progress is points as a percentage of the minimum: 40 / 200 × 100 = 20.
        Assert.Equal((40.0, 200.0, 20.0), (mine.Points, mine.MinimumPoints, mine.Progress));

        var second = await Period(Make.Unique("Trip"), -2, 10);
        // Recalculation alternates between two overlapping periods, twice each; the member must
        // still show exactly 40 points each time, so reruns must neither double nor drop them.
        foreach (var period in new[] { first, second, first, second })
        {
            Assert.True(await api.Post<bool>(T + "RecalculationTravelPoints", new { TravelPointsPeriodId = period }));
            Assert.Equal(40, Assert.Single(await Points(period, member)).Points);
        }
        // The second period has the default 100 minimum, so the same 40 points give a progress of
        // 40.
        Assert.Equal(40, (await Points(second, member))[0].Progress);
        api.Sql("ALTER TABLE UserTravelPoints RENAME TO UserTravelPointsAway");
        try { Assert.False(await api.Post<bool>(T + "RecalculationTravelPoints", new { TravelPointsPeriodId = first })); }
        finally { api.Sql("ALTER TABLE UserTravelPointsAway RENAME TO UserTravelPoints"); }
    }

    [Fact]
    public async Task AdminListPagesByNameAndReportOpensAsWorkbook()
    {
        var period = await Period(Make.Unique("Trip"), 500, 530);
        var names = Make.Unique("Viajero");
        var members = new List<int>();
        // The three members share a unique prefix with suffixes 0 to 2, so a page size of 2 gives
        // two pages: 2 rows and then 1.
        for (var i = 0; i < 3; i++) members.Add(await Make.Member(api, names: names + i));

        var rows = (await Points(period, names: names, size: 2, pages: 2)).Concat(await Points(period, names: names, number: 2, size: 2, pages: 2)).ToList();
        Assert.Equal(members.Order(), rows.Select(r => r.UserId).Order());
        // The future period has no purchases, yet every matching member is listed with 0 points
        // and 0 progress.
        Assert.All(rows, r => Assert.Equal((0.0, 0.0), (r.Points, r.Progress)));
        // An id 1000 above the new period is expected to match nothing: an empty list and 0 total
        // pages.
        Assert.Empty(await Points(period + 1000, names: names, pages: 0));

        var client = api.CreateClient();
        // The report endpoint answers with a file name, and the workbook itself is then downloaded
        // from the static files folder.
        var file = await (await client.PostAsJsonAsync(T + "GetReportTravelPoints", new { TravelPointsPeriodId = period })).Content.ReadAsStringAsync();
        var bytes = await client.GetByteArrayAsync("/StaticFiles/ReportTravelPoints/" + file);
        var sheet = new XSSFWorkbook(new MemoryStream(bytes)).GetSheetAt(0);
        Assert.Equal(new[] { "Usuario", "Nombres", "Apellidos", "Puntos", "Progreso", "Periodo" }, sheet.GetRow(0).Cells.Select(c => c.StringCellValue));
        // Rows 1 to LastRowNum are data rows below the header, and column 0 holds each user id as
        // a number.
        var ids = Enumerable.Range(1, sheet.LastRowNum).Select(r => (int)sheet.GetRow(r).GetCell(0).NumericCellValue).ToList();
        Assert.Subset(ids.ToHashSet(), members.ToHashSet());
    }
}
