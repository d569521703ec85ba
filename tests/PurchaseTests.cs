/*
 * Covers saving member purchases and the rules the save endpoint enforces: pending purchases,
 * stock, packs, minimum points, compulsory products, promotion limits and payment by Canje. Buy
 * posts one purchase in which every line repeats the same quantity, points and amount, with
 * promotion points one above real points. It returns only the server's message, so tests compare
 * against Ok or the start of a refusal. Pay posts a deposit payment, Purchases reads a member's
 * list, Commission reads commission period 1, and Points reads UserNetwork directly through SQL.
 * Tests that create a compulsory product or a promotion undo it in a finally block.
 */
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Tests;

[Collection("Api")]
public class PurchaseTests(Api api)
{
    const string P = "/api/Purchases/", Ok = "Successful purchase";

    async Task<string> Buy(int user, int[] products, int type = 1, int qty = 1, double amount = 10, double points = 20, string pay = "Deposito") =>
        (await api.Post<ResponseSavePurchase>(P + "SavePurchase", new
        {
            UserId = user, TypePurchaseId = type, StoreId = 1, GrossAmount = amount, NetAmount = amount, RealPoints = points, PromotionPoints = points + 1,
            Quantity = qty, StatusPurchase = "Pendiente", TypePayment = pay,
            purchaseDetail = products.Select(p => new { ProductId = p, ProductName = "P", Quantity = qty, SubtotalPoints = points, SubtotalNetAmount = amount })
        })).Message;

    async Task<List<PurchasesByUser>> Purchases(int user) =>
        (await api.Post<GetPurchasesByUserPagination>(P + "PurchasesByUserPagination", new { number = 1, size = 10, userId = user })).PurchasesByUsers;

    Task Pay(int purchaseId) => api.Post(P + "SavePaymentDeposit", new { purchaseId, Bank = "BCP", OperatingNumber = "77", ImageUrl = "v.png", PaymentDate = DateTime.Today });

    /// <summary>
    /// Joins three columns with || into one scalar such as "30.0,31.0,0.0"; the null-conditional
    /// gives null when Sql returns null.
    /// </summary>
    string Points(int user) =>
        api.Sql("SELECT RealPoints || ',' || PromotionPoints || ',' || GroupPoints FROM UserNetwork WHERE UserId = @p0", user)?.ToString();

    Task<CommissionByUser> Commission(int user) => api.Post<CommissionByUser>("/api/UserCommission/GetCommissionByUser", new { UserId = user, CommissionPeriodId = 1 });

    [Fact]
    public async Task SavedPurchaseIsListedWithItsLines()
    {
        var user = await Make.Member(api);
        var product = await Make.Product(api);
        Assert.Equal(Ok, await Buy(user, [product], qty: 2));
        var purchase = Assert.Single(await Purchases(user));
        Assert.Equal(("Afiliacion", "Pendiente"), (purchase.NameTypePurchase, purchase.StatusPurchase));
        var lines = await api.Post<GetDetailPurchaseByPurchasePagination>(P + "DetailPurchasesByPurchasePagination",
            new { number = 1, size = 10, purchaseId = purchase.PurchaseId });
        Assert.Equal((1, product, 2), (lines.TotalPages, Assert.Single(lines.DetailPurchaseByPurchases).ProductId, lines.DetailPurchaseByPurchases[0].Quantity));
    }

    [Fact]
    public async Task PendingMemberWithAPendingPurchaseIsRefusedUntilItIsDeleted()
    {
        var user = await Make.Member(api);
        var product = await Make.Product(api);
        Assert.Equal(Ok, await Buy(user, [product]));
        // A second purchase while the first is pending is refused, and deleting the pending one
        // lets the next purchase through.
        Assert.StartsWith("Actualmente tiene una compra pendiente", await Buy(user, [product]));
        await api.Post(P + "DeletePurchase", new { purchaseId = (await Purchases(user))[0].PurchaseId });
        Assert.Empty(await Purchases(user));
        Assert.Equal(Ok, await Buy(user, [product]));
    }

    [Fact]
    public async Task DepositValidatesOnceAndCreditsPointsUpTheNetwork()
    {
        var top = await Make.Member(api);
        var middle = await Make.Member(api, top);
        var buyer = await Make.Member(api, middle);
        Assert.Equal(Ok, await Buy(buyer, [await Make.Product(api)], points: 30));
        var id = (await Purchases(buyer))[0].PurchaseId;
        // The deposit is posted twice, but the points asserted below are single, so a repeated
        // payment must not credit them again.
        await Pay(id);
        await Pay(id);
        Assert.Equal("Validada", (await Purchases(buyer))[0].StatusPurchase);
        // The buyer gets 30 real and 31 promotion points, since Buy sends points + 1. Both the
        // middle and top members receive those 31 as group points.
        Assert.Equal(["30.0,31.0,0.0", "0.0,0.0,31.0", "0.0,0.0,31.0"], new[] { buyer, middle, top }.Select(Points));
    }

    [Fact]
    public async Task RefusalsAnswerTheirMessages()
    {
        var user = await Make.Member(api);
        var product = await Make.Product(api);
        // A zero amount must fail with the generic problem message.
        Assert.StartsWith("Ocurrio un problema", await Buy(user, [product], amount: 0));

        await Make.Stock(api, 1, product, 1);
        // With 1 unit in store 1, a quantity of 2 is refused, and the message names the product as
        // P, the name Buy sends in each line.
        Assert.StartsWith("Actualmente no contamos con Stock suficiente del producto P", await Buy(user, [product], qty: 2));
        var pack = await Make.Product(api, original: false, productPackageJson: $"[{{\"productId\":{product},\"quantity\":2}}]");
        // The pack needs 2 of a product that has only 1 unit in store, so it is refused.
        Assert.StartsWith("Lo sentimos", await Buy(user, [pack]));

        // Once the member is Active, purchase type 2 requires at least 20 points: 19 is refused
        // and Buy's default of 20 passes.
        await Make.SetMember(api, user, "Active");
        Assert.Equal("Esta compra necesita un minimo de 20 puntos", await Buy(user, [product], type: 2, points: 19));
        Assert.Equal(Ok, await Buy(user, [product], type: 2));
    }

    [Fact]
    public async Task CompulsoryProductOfTheTypeMustBeInTheCart()
    {
        var user = await Make.Member(api);
        var product = await Make.Product(api);
        var name = Make.Unique("Kit");
        // An active product coded KIT must be in the cart, and the refusal quotes its name until
        // it is added.
        var kit = await Make.Product(api, name, code: "KIT");
        try
        {
            Assert.Equal($"Para poder continuar por favor agregue el producto '{name}'", await Buy(user, [product]));
            Assert.Equal(Ok, await Buy(user, [product, kit]));
        }
        finally
        {
            // Deactivating the kit afterwards keeps it from being required in purchases made by
            // other tests.
            var edit = await api.Post<ProductEdit>("/api/Product/GetProductForEdit", new { productId = kit });
            edit.Active = false;
            Assert.True(await api.Post<bool>("/api/Product/UpdateProduct", edit));
        }
    }

    [Fact]
    public async Task TooManyPromotionProductsAreRefused()
    {
        var user = await Make.Member(api);
        var yapa = await Make.Product(api, code: "YAPA");
        DateTime from = DateTime.Now.AddDays(-1), to = DateTime.Now.AddDays(1);
        // Points 97 is how the finally block finds this promotion again. Its evaluation and run
        // both span from yesterday to tomorrow with quantity 1.
        Assert.True((await api.Post<ResponsePromotionAmount45>("/api/Promotion/InsertPromotionAmount45", new
        {
            PointsEvaluated = 97, Quantity = 1, StartDatePromotionEvaluation = from, EndDatePromotionEvaluation = to,
            StartDatePromotionRun = from, EndDatePromotionRun = to, Active = true
        })).Status);
        try
        {
            // Quantity 1 in the promotion allows one YAPA unit: two are refused and one passes.
            Assert.Equal("Ha excedido la cantidad máxima de productos Yapa", await Buy(user, [yapa], qty: 2, points: 97));
            Assert.Equal(Ok, await Buy(user, [yapa], points: 97));
        }
        finally
        {
            var all = await api.Post<GetPromotionAmount45ForAdminPagination>("/api/Promotion/GetPromotionAmount45Admin", new { number = 1, size = 1000 });
            await api.Post("/api/Promotion/DeletePromotionAmount45", new { all.PromotionAmount45ForAdmins.Single(p => p.PointsEvaluated == 97).PromotionAmountId });
        }
    }

    [Fact]
    public async Task CanjeIsBoundByTheCommissionToBeCollected()
    {
        var user = await Make.Member(api);
        var product = await Make.Product(api);
        // A fresh member has no commission to collect, so paying by Canje is refused.
        Assert.StartsWith("El monto de la compra excede", await Buy(user, [product], pay: "Canje"));
        // Raises the patron bonus of the member's commission to 100, which lets the Canje
        // purchases below be accepted.
        await api.Post("/api/UserCommission/UpdateCommissionUserByCommissionId", new { (await Commission(user)).CommissionId, PatronBonus = 100 });
        Assert.Equal(Ok, await Buy(user, [product], amount: 30, points: 7, pay: "Canje"));
        Assert.Equal(Ok, await Buy(user, [product], amount: 50, points: 7, pay: "Canje Adicional"));
        Assert.Equal(Ok, await Buy(user, [product], amount: 100, points: 7, pay: "Canje Adicional"));
        // Only the two validated purchases count toward points: 7 + 7 real gives 14, and 8 + 8
        // promotion gives 16. Commission to be collected must end at 0.
        Assert.Equal(["Canje Adicional/Pendiente", "Canje/Validada", "Canje/Validada"], (await Purchases(user)).Select(p => p.TypePayment + "/" + p.StatusPurchase));
        Assert.Equal("14.0,16.0,0.0", Points(user));
        Assert.Equal(0, (await Commission(user)).CommissionToBeCollected);
    }

    [Fact]
    public async Task DeletingAMemberWithAPurchaseDeactivatesIt()
    {
        var user = await Make.Member(api);
        Assert.Equal(Ok, await Buy(user, [await Make.Product(api)]));
        // Deleting a member who has a purchase reports success, but the account must then read
        // Inactive.
        Assert.True(await api.Post<bool>("/api/User/DeleteUser", new { userId = user }));
        Assert.Equal("Inactive", (await api.Post<UserDetailForAdmin>("/api/User/GetUserDetailForAdmin", new { UserId = user })).AccountStatus);
    }
}
