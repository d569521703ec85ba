/*
 * Checks read-only lookup endpoints against seeded data: payment types in general and for purchase
 * editing, purchase types for editing, and packages for the user edit screen.
 */
using Welmetro.Entities;

namespace Welmetro.Tests;

[Collection("Api")]
public class TypeTests(Api api)
{
    [Fact]
    public async Task PaymentTypesComeFromTheSeed()
    {
        var all = await api.Get<List<TypePayment>>("/api/TypePayment/GetTypePayments");
        Assert.Contains(all, t => t.Name == "Canje Adicional");
        var forEdit = await api.Get<List<TypePayment>>("/api/TypePayment/GetTypePaymentsForEditPurchase");
        // The edit-purchase list must leave out "Saldo Disponible", even though that list is also
        // built from the payment types.
        Assert.DoesNotContain(forEdit, t => t.Name == "Saldo Disponible");
    }

    [Fact]
    public async Task PurchaseTypesForEditListEveryType()
    {
        var types = await api.Get<List<TypePurchases>>("/api/TypePurchase/GetTypePurchasesForEditPurchase");
        // Assert.Equal compares the sequences element by element, so the ids must come back in the
        // order 1, 2, 3.
        Assert.Equal(new[] { 1, 2, 3 }, types.Select(t => t.TypePurchaseId));
    }

    [Fact]
    public async Task PackagesComeFromTheSeed()
    {
        var packages = await api.Get<List<PackageForUserEdit>>("/api/Package/GetAllPackagesForUserEdit");
        Assert.Contains(packages, p => p.PackageId == 3 && p.Name == "Pack Premium");
    }
}
