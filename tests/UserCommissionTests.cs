/*
 * Runs the commission recalculation jobs for period 1 and checks the per-user bonus breakdown they
 * produce. Members are built with a patron, a package and a rank, the rank written straight into
 * the Users table, and then buy a shared product so that points reach the sponsors above them.
 * Most jobs run inside a loop of two passes, with the same figures asserted on each pass, so a
 * rerun must replace earlier results rather than add to them. Reports come back as a file name,
 * are downloaded from static files and are opened with NPOI.
 */
using System.Net.Http.Json;
using NPOI.XSSF.UserModel;
using Welmetro.Entities;

namespace Welmetro.Tests;

[Collection("Api")]
public class UserCommissionTests(Api api)
{
    const string U = "/api/UserCommission/";
    /// <summary>
    /// The product is created on the first Buy and reused by every later purchase in the same test
    /// instance.
    /// </summary>
    int product;

    /// <summary>
    /// rank is written straight to RangeId with SQL, while package is passed to SetMember as a
    /// string.
    /// </summary>
    async Task<int> Member(int patron = 0, int package = 0, int rank = 1)
    {
        var user = await Make.Member(api, patron);
        api.Sql("UPDATE Users SET RangeId = @p0 WHERE UserId = @p1", rank, user);
        await Make.SetMember(api, user, package: package.ToString());
        return user;
    }

    async Task Buy(int user, double points, int store = 1, bool pay = true)
    {
        if (product == 0) product = await Make.Product(api);
        // Every purchase made here has a quantity of 2.
        await Make.Buy(api, user, product, points, store: store, quantity: 2, pay: pay);
    }

    Task<CommissionByUser> Commission(int user) => api.Post<CommissionByUser>(U + "GetCommissionByUser", new { UserId = user, CommissionPeriodId = 1 });

    async Task Run(string job, int period = 1) => Assert.True(await api.Post<bool>(U + job, new { CommissionPeriodId = period }));

    /// <summary>
    /// Each tuple is ordered patron, retirement, RTI, team, school; Task.WhenAll keeps the input
    /// order, so the tuples line up with the users passed in.
    /// </summary>
    async Task<(double, double, double, double, double)[]> Bonuses(params int[] users) => await Task.WhenAll(users.Select(async user =>
    {
        var c = await Commission(user);
        return (c.PatronBonus, c.RetirementBonus, c.RtiBonus, c.TeamBonus, c.SchoolBonus);
    }));

    [Fact]
    public async Task PagesUpdateAndReportsShowTheCommission()
    {
        var name = Make.Unique("Com");
        var user = await Make.Member(api, names: name);
        var commission = await Commission(user);
        // A new member already has a period-1 commission with a zero total under the name "Periodo
        // Actual".
        Assert.Equal((0.0, "Periodo Actual"), (commission.TotalCommission, commission.PeriodName));
        var page = await api.Post<GetUserCommissionPagination>(U + "GetUserCommissionForAdmin", new { number = 1, size = 5, names = name, commissionPeriodId = 1 });
        Assert.Equal((1, commission.CommissionId), (page.TotalPages, Assert.Single(page.UserCommissionForAdmin).CommissionId));
        // The bonuses sum to 10 + 5 + 2 + 1 + 3 + 4 = 25, the figure later expected as the total,
        // the amount to be collected and the single historical entry.
        Assert.True(await api.Post<bool>(U + "UpdateCommissionUserByCommissionId",
            new { commission.CommissionId, PatronBonus = 10, RetirementBonus = 5, RtiBonus = 2, ExtraBonus = 1, TeamBonus = 3, SchoolBonus = 4 }));
        var detail = await api.Post<DetailCommissionByCommissionId>(U + "GetDetailCommissionByCommissionId", new { commission.CommissionId });
        Assert.Equal((user, name, 10.0, 4.0), (detail.UserId, detail.Names, detail.PatronBonus, detail.SchoolBonus));
        commission = await Commission(user);
        Assert.Equal((25.0, 25.0, 25.0), (commission.TotalCommission, commission.CommissionToBeCollected, Assert.Single(commission.HistoricalCommission).TotalCommission));

        var client = api.CreateClient();
        // The two reports differ in column count and in the spelling of the last header; in both,
        // column 1 holds the user id and the last column holds the total.
        foreach (var (job, columns, last) in new[] { ("GetReportNetworkWithCommission", 12, "Comisión Total"), ("GetReportGeneralCommission", 13, "Comision Total") })
        {
            // Trim('"') removes the quotes around the file name, which the endpoint returns as a
            // JSON string.
            var file = (await (await client.PostAsJsonAsync(U + job, new { CommissionPeriodId = 1 })).Content.ReadAsStringAsync()).Trim('"');
            var sheet = new XSSFWorkbook(await client.GetStreamAsync("/StaticFiles/ReportCommission/" + file)).GetSheetAt(0);
            Assert.Equal((columns, "Periodo", last), (sheet.GetRow(0).LastCellNum, sheet.GetRow(0).GetCell(0).StringCellValue, sheet.GetRow(0).GetCell(columns - 1).StringCellValue));
            var row = Enumerable.Range(1, sheet.LastRowNum).Select(sheet.GetRow).Single(r => r.GetCell(1).NumericCellValue == user);
            Assert.Equal((name, 25.0), (row.GetCell(2).StringCellValue, row.GetCell(columns - 1).NumericCellValue));
        }
    }

    [Fact]
    public async Task UplineBonusesFollowLevelRankAndPackageAndRerunsGiveTheSame()
    {
        // Each member's patron is the one built just before it, so the chain runs buyer, l1, l2,
        // l3, l4, l5, top, with l1 one level above the buyer and top six levels above.
        var top = await Member(package: 4, rank: 9);
        var l5 = await Member(top, 3, 3);
        var l4 = await Member(l5, 3);
        var l3 = await Member(l4, 2);
        var l2 = await Member(l3);
        var l1 = await Member(l2, 1);
        var buyer = await Member(l1, 2);
        await Buy(buyer, 100);
        for (var run = 0; run < 2; run++)
        {
            foreach (var job in new[] { "RecalculationPatronBonus", "RecalculationRetirementBonus", "RecalculationRTIBonus" }) await Run(job);
            // From one 100-point purchase, l1 (package 1) gets 75 patron and 10 retirement, l4
            // gets nothing, top at level 6 gets 5 retirement, and the buyer gets 20 RTI.
            Assert.Equal([(75, 10, 0, 0, 0), (0, 20, 0, 0, 0), (20, 0, 0, 0, 0), (0, 0, 0, 0, 0), (10, 0, 0, 0, 0), (0, 5, 0, 0, 0), (0, 0, 20, 0, 0)],
                await Bonuses(l1, l2, l3, l4, l5, top, buyer));
            var (first, fifth, sixth) = (await Commission(l1), await Commission(l5), await Commission(top));
            // Each amount also appears in the level column of its own depth: l1's under Level1,
            // l5's under Level5, and top's retirement under Level6.
            Assert.Equal((75.0, 10.0, 10.0, 5.0), (first.DetailPatronBonus.Single().Level1, first.detailRetirementBonus.Single().Level1,
                fifth.DetailPatronBonus.Single().Level5, sixth.detailRetirementBonus.Single().Level6));
        }
    }

    [Fact]
    public async Task TeamBonusNeedsTheFrontlinePointsAndStopsAtTheLimit()
    {
        // Three package-1 leaders each sponsor one buyer, with 800, 500 and 300 points bought by
        // those buyers.
        var capped = await Member(package: 1, rank: 3);
        var paid = await Member(package: 1, rank: 4);
        var short4 = await Member(package: 1, rank: 4);
        await Buy(await Member(capped), 800);
        await Buy(await Member(paid), 500);
        await Buy(await Member(short4), 300);
        await Run("RecalculationPatronBonus");
        for (var run = 0; run < 2; run++)
        {
            await Run("RecalculationTeamBonus");
            // The patron bonus is 75% of the frontline purchase (600, 375, 225); the rank-3
            // leader's team bonus is 500 rather than 600, and the rank-4 leader with 300 points
            // gets none.
            Assert.Equal([(600, 0, 0, 500, 0), (375, 0, 0, 375, 0), (225, 0, 0, 0, 0)], await Bonuses(capped, paid, short4));
        }
    }

    [Fact]
    public async Task SchoolBonusKeepsItsHistoryAndWinLimit()
    {
        var twice = await Member(rank: 2);
        var rank3 = await Member(rank: 3);
        var rank9 = await Member(rank: 9);
        // Periods 3 and 2 are run before the new rank-2 member exists, which gives the first three
        // members a history of earlier runs.
        await Run("RecalculationSchoolBonus", 3);
        await Run("RecalculationSchoolBonus", 2);
        var first = await Member(rank: 2);
        for (var run = 0; run < 2; run++)
        {
            await Run("RecalculationSchoolBonus");
            // In period 1, twice gets nothing while first, also rank 2 but without that history,
            // gets 100, and the rank-3 and rank-9 members get 200 and 300.
            Assert.Equal([(0, 0, 0, 0, 0), (0, 0, 0, 0, 200), (0, 0, 0, 0, 300), (0, 0, 0, 0, 100)], await Bonuses(twice, rank3, rank9, first));
        }
    }

    [Fact]
    public async Task WholesaleCommissionAddsThePaidPurchasesOfEachWholesaleStore()
    {
        // SQLite's TOTAL returns 0.0 rather than null when no rows match, so the cast to double
        // holds for a store with no saved commission.
        const string Saved = "SELECT TOTAL(CommissionWholesale) FROM CommissionWholesale WHERE CommissionPeriodId = 1 AND StoreId = @p0";
        await Run("RecalculationCommissionWholesale");
        // This baseline holds whatever earlier purchases at store 2 already contributed to the
        // database the tests share.
        var before = (double)api.Sql(Saved, 2);
        await Buy(await Make.Member(api), 20, 2);
        await Buy(await Make.Member(api), 20, 2, false);
        // Only the first purchase should count: it is paid and made at store 2, whereas the second
        // is unpaid and the third is made at store 1.
        await Buy(await Make.Member(api), 20);
        for (var run = 0; run < 2; run++)
        {
            await Run("RecalculationCommissionWholesale");
            // A 20-point purchase adds 10 to store 2's total, and store 1 is expected to stay at
            // 0.0.
            Assert.Equal((before + 10, 0.0), ((double)api.Sql(Saved, 2), (double)api.Sql(Saved, 1)));
        }
        // The new wholesale store is always deleted in the finally block, even if an assertion
        // fails.
        var south = Convert.ToInt32(api.Sql("INSERT INTO Stores (StoreName, IsWholesale) VALUES ('Sur', 1); SELECT last_insert_rowid()"));
        try
        {
            var buyer = await Make.Member(api);
            await Make.Buy(api, buyer, await Make.Product(api), 20, store: south, quantity: 2);
            await Run("RecalculationCommissionWholesale");
            Assert.Equal(10.0, (double)api.Sql(Saved, south));
            var mine = await api.Post<GetPurchasesByUserPagination>("/api/Purchases/PurchasesByUserPagination", new { number = 1, size = 10, userId = buyer });
            var edit = await api.Post<EditPurchaseAdmin>("/api/Purchases/GetEditPurchaseAdmin", new { number = 1, size = 10, mine.PurchasesByUsers.Single().PurchaseId });
            // After the purchase is set to "Anulada" and saved, the next run must bring the
            // store's total back to 0.
            edit.StatusPurchase = "Anulada";
            Assert.True(await api.Post<bool>("/api/Purchases/UpdatePurchase", edit));
            await Run("RecalculationCommissionWholesale");
            Assert.Equal(0.0, (double)api.Sql(Saved, south));
        }
        finally { api.Sql("DELETE FROM Stores WHERE StoreId = @p0", south); }
    }
}
