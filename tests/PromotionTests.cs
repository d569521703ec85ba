/*
 * Drives the promotion-by-points endpoints and checks how a running promotion governs the stock
 * check of products coded YAPA. Insert saves a promotion and then finds its row in the full admin
 * list by the points value it sent, so every caller needs a points value that no other row has.
 * The first test uses a random six-digit value for that. List and Delete wrap the admin list and
 * delete endpoints. Promotions are global, so the second test deletes its row in a finally block
 * to keep other tests in the collection unaffected. The stock checks reuse helpers from
 * StoreInventoryTests.
 */
using Welmetro.Entities;

namespace Welmetro.Tests;

[Collection("Api")]
public class PromotionTests(Api api)
{
    private const string P = "/api/Promotion/";

    private async Task<PromotionAmount45ForAdmin> Insert(double points, bool active = true)
    {
        // Evaluation runs from yesterday to tomorrow at 18:30, and the run from today to the day
        // after tomorrow, so a promotion inserted now is both under evaluation and running.
        var now = DateTime.Today;
        var saved = await api.Post<ResponsePromotionAmount45>(P + "InsertPromotionAmount45", new
        {
            pointsEvaluated = points, quantity = 1, active, creationUser = 1, startDatePromotionEvaluation = now.AddDays(-1),
            endDatePromotionEvaluation = now.AddDays(1).AddHours(18.5), startDatePromotionRun = now, endDatePromotionRun = now.AddDays(2)
        });
        Assert.True(saved.Status);
        // Single throws when zero or several rows carry these points, which is why the points
        // value doubles as the lookup key.
        return (await List()).Single(p => p.PointsEvaluated == points);
    }

    private async Task<List<PromotionAmount45ForAdmin>> List() =>
        (await api.Post<GetPromotionAmount45ForAdminPagination>(P + "GetPromotionAmount45Admin", new { number = 1, size = 1000 })).PromotionAmount45ForAdmins;

    private Task<ResponsePromotionAmount45> Delete(int id) => api.Post<ResponsePromotionAmount45>(P + "DeletePromotionAmount45", new { promotionAmountId = id });

    [Fact]
    public async Task PromotionIsInsertedListedReadUpdatedAndDeleted()
    {
        var points = Random.Shared.Next(100000, 999999);
        var row = await Insert(points, false);
        Assert.Equal((1, DateTime.Today.AddDays(2)), (row.Quantity, row.EndDatePromotionRun));
        // With page size 1 the page count equals the number of promotions, so it is compared with
        // the length of the full list.
        var page = await api.Post<GetPromotionAmount45ForAdminPagination>(P + "GetPromotionAmount45Admin", new { number = 1, size = 1 });
        Assert.Equal((row.PromotionAmountId, (await List()).Count), (Assert.Single(page.PromotionAmount45ForAdmins).PromotionAmountId, page.TotalPages));
        var detail = await api.Post<PromotionAmount45Detail>(P + "GetDetailPromotionAmount45", new { row.PromotionAmountId });
        var tomorrow = DateTime.Today.AddDays(1).ToString("dd/MM/yyyy");
        // The detail returns dates as dd/MM/yyyy and hours as HH:mm strings. The evaluation end
        // was midnight plus 18.5 hours, giving 18:30, and the run start was today's midnight,
        // giving 00:00.
        Assert.Equal((tomorrow, "18:30", "00:00", false), (detail.EndDatePromotionEvaluation, detail.EndHourPromotionEvaluation, detail.StartHourPromotionRun, detail.Active));
        Assert.True((await api.Post<ResponsePromotionAmount45>(P + "UpdatePromotionAmount45", new
        {
            row.PromotionAmountId, pointsEvaluated = points, quantity = 4, active = true, startDatePromotionEvaluation = row.StartDatePromotionEvaluation,
            endDatePromotionEvaluation = row.EndDatePromotionEvaluation, startDatePromotionRun = DateTime.Today.AddDays(5), endDatePromotionRun = DateTime.Today.AddDays(6)
        })).Status);
        // Reading the detail again confirms that the update stored quantity 4, active, and the run
        // moved to start five days ahead.
        detail = await api.Post<PromotionAmount45Detail>(P + "GetDetailPromotionAmount45", new { row.PromotionAmountId });
        Assert.Equal((4, true, DateTime.Today.AddDays(5).ToString("dd/MM/yyyy")), (detail.Quantity, detail.Active, detail.StartDatePromotionRun));
        Assert.True((await Delete(row.PromotionAmountId)).Status);
        Assert.DoesNotContain(await List(), p => p.PromotionAmountId == row.PromotionAmountId);
    }

    [Fact]
    public async Task RunningPromotionDecidesStockCheckOfPromotionProduct()
    {
        // The first member stays as created, while package "2" is applied only to the second
        // member, who is refused below with a message of its own.
        int user = await Make.Member(api), premium = await Make.Member(api), part = await Make.Product(api);
        await Make.Stock(api, 1, part, 50);
        int yapa = await StoreInventoryTests.Pack(api, "YAPA", (part, 1)), other = await StoreInventoryTests.Pack(api, "YAPA", (part, 1));
        await Make.SetMember(api, premium, package: "2");
        // With no promotion in place, the YAPA pack is refused even with 500 points.
        Assert.Equal("Actualmente esta promoción no se encuentra activa", (await StoreInventoryTests.Check(api, yapa, 1, user, points: 500)).Message);
        var row = await Insert(100);
        try
        {
            // 100 points exactly meets the threshold of the inserted promotion, and the returned
            // product is the pack itself.
            var ok = await StoreInventoryTests.Check(api, yapa, 1, user, points: 100);
            Assert.Equal(("Ok", yapa), (ok.Message, ok.productStore.ProductId));
            Assert.Equal("Ok", (await StoreInventoryTests.Check(api, yapa, 2, user, points: 250)).Message);
            const string refused = "No cumple con los requisitos para agregar el producto";
            // 50 points is below the 100 required and gets the refusal message.
            Assert.Equal(refused, (await StoreInventoryTests.Check(api, yapa, 1, user, points: 50)).Message);
            var cart = new[] { new { productId = other, quantity = 1 } };
            // Another YAPA product already in the cart gets the same refusal, even at 100 points.
            Assert.Equal(refused, (await StoreInventoryTests.Check(api, yapa, 1, user, points: 100, cart: cart)).Message);
            Assert.Equal("Promocion válida desde Pack Premium en adelante", (await StoreInventoryTests.Check(api, yapa, 1, premium, points: 500)).Message);
            // The purchase happens before the run end is moved to today's midnight, which is
            // already past. After that, a check with no points must be refused.
            await Make.Buy(api, user, yapa, 100);
            Assert.True((await api.Post<ResponsePromotionAmount45>(P + "UpdatePromotionAmount45", new
            {
                row.PromotionAmountId, pointsEvaluated = 100, quantity = 1, active = true, row.StartDatePromotionEvaluation,
                row.EndDatePromotionEvaluation, row.StartDatePromotionRun, endDatePromotionRun = DateTime.Today
            })).Status);
            Assert.Equal(refused, (await StoreInventoryTests.Check(api, yapa, 1, user)).Message);
        }
        finally { await Delete(row.PromotionAmountId); }
    }
}
