/*
 * Exercises the product endpoints of the running API through the shared Api fixture. Each test
 * creates its own products with Make.Product, then reads them back through the edit, listing,
 * inventory and autocomplete endpoints and asserts what the server returns. Edit fetches the
 * editable model of a product, and Pack builds the one-element component array that a non-original
 * product is created or updated with. All tests in the "Api" collection share one database, so
 * these tests filter by unique name prefixes or by the ids they created instead of relying on
 * global counts.
 */
using Welmetro.Entities;

namespace Welmetro.Tests;

[Collection("Api")]
public class ProductTests(Api api)
{
    /// <summary>
    /// Returns the whole edit model, which the update steps below mutate and post back unchanged
    /// apart from the fields they set.
    /// </summary>
    private Task<ProductEdit> Edit(int id) => api.Post<ProductEdit>("/api/Product/GetProductForEdit", new { productId = id });

    /// <summary>
    /// Doubled braces escape the interpolation, so Pack(7, 2) yields
    /// [{"productId":7,"quantity":2}].
    /// </summary>
    private static string Pack(int id, int quantity) => $"[{{\"productId\":{id},\"quantity\":{quantity}}}]";

    [Fact]
    public async Task PackComponentsComeBackAndStayWhenUpdateSendsNoList()
    {
        var original = await Make.Product(api);
        var other = await Make.Product(api);
        var pack = await Make.Product(api, original: false, productPackageJson: Pack(original, 2));
        var edit = await Edit(pack);
        Assert.False(edit.IsOriginalProduct);
        var part = Assert.Single(edit.productPackages);
        Assert.Equal((original, 2), (part.productId, part.quantity));

        edit.Price = 55;
        // A null component list must leave the stored components untouched: after this price-only
        // update the original component is still expected.
        edit.productPackages = null;
        Assert.True(await api.Post<bool>("/api/Product/UpdateProduct", edit));
        edit = await Edit(pack);
        Assert.Equal(55, edit.Price);
        Assert.Equal(original, Assert.Single(edit.productPackages).productId);

        // Setting the JSON replaces the whole set rather than appending to it, so only the other
        // product with quantity 3 remains.
        edit.productPackageJson = Pack(other, 3);
        Assert.True(await api.Post<bool>("/api/Product/UpdateProduct", edit));
        part = Assert.Single((await Edit(pack)).productPackages);
        Assert.Equal((other, 3), (part.productId, part.quantity));

        // An empty JSON array, unlike a null list, must clear every component.
        edit.productPackageJson = "[]";
        Assert.True(await api.Post<bool>("/api/Product/UpdateProduct", edit));
        Assert.Empty((await Edit(pack)).productPackages);
    }

    [Fact]
    public async Task OriginalProductGetsEmptyStockInEveryStore()
    {
        var original = await Make.Product(api);
        var pack = await Make.Product(api, original: false, productPackageJson: Pack(original, 1));
        // In each store the original product must have a row with quantity 0 even though no stock
        // was set, while the pack, which is not original, must have no inventory row at all.
        foreach (var storeId in new[] { 1, 2 })
        {
            var rows = (await api.Post<GetDetailStoreInventoryForAdminPagination>("/api/StoreInventory/GetDetailStoreInventoryByStoreId",
                new { number = 1, size = 1000, storeId })).DetailStoreInventoryForAdmin;
            Assert.Equal(0, rows.Single(r => r.ProductId == original).Quantity);
            Assert.DoesNotContain(rows, r => r.ProductId == pack);
        }
    }

    [Fact]
    public async Task ShopListsPageActiveProductsByName()
    {
        var prefix = Make.Unique("Shop");
        var ids = new List<int>();
        for (var i = 0; i < 3; i++) ids.Add(await Make.Product(api, prefix + i));
        var hidden = await Make.Product(api, prefix + "off", active: false);

        // Three active matches at size 2 give 2 pages. If the inactive product were counted, page
        // 2 would hold two rows and Assert.Single would fail.
        var page = await api.Post<GetProductsPagination>("/api/Product/ProductsByNamePagination", new { number = 2, size = 2, name = prefix });
        Assert.Equal((2, 2), (page.TotalPages, page.Page));
        Assert.Equal(ids[2], Assert.Single(page.ProductStore).ProductId);

        // A size of 100000 is meant to put every active product on one page, so TotalPages must be
        // 1.
        var all = await api.Post<GetProductsPagination>("/api/Product/ProductsPagination", new { number = 1, size = 100000 });
        Assert.Equal(1, all.TotalPages);
        Assert.Contains(all.ProductStore, p => p.ProductId == ids[0]);
        Assert.DoesNotContain(all.ProductStore, p => p.ProductId == hidden);
    }

    [Fact]
    public async Task WholesaleListShowsOnlyVisibleProducts()
    {
        var prefix = Make.Unique("Whole");
        // The first product is created inactive but must still be listed, while the active second
        // one is hidden by clearing WholesaleVisualisable. This shows that the wholesale list goes
        // by that flag.
        var shown = await Make.Product(api, prefix + "a", active: false);
        var hidden = await Make.Product(api, prefix + "b");
        var edit = await Edit(hidden);
        edit.WholesaleVisualisable = false;
        Assert.True(await api.Post<bool>("/api/Product/UpdateProduct", edit));

        var page = await api.Post<GetProductsPaginationForWholesale>("/api/Product/ProductsWholesalePagination", new { number = 1, size = 5, productName = prefix });
        Assert.Equal(1, page.TotalPages);
        Assert.Equal(shown, Assert.Single(page.ProductStore).ProductId);
    }

    [Fact]
    public async Task AdminListAndDropDownFilter()
    {
        var prefix = Make.Unique("Admin");
        var a = await Make.Product(api, prefix + "x1");
        var b = await Make.Product(api, prefix + "x2", active: false);
        var c = await Make.Product(api, prefix + "y3");

        // Size 2 over three prefix matches gives 2 pages, and the first page must hold a and then
        // b. This means the admin list also includes the inactive b.
        var page = await api.Post<GetProductsForAdminPagination>("/api/Product/GetProductForAdminPagination", new { number = 1, size = 2, productName = prefix });
        Assert.Equal(2, page.TotalPages);
        Assert.Equal(new[] { a, b }, page.ProductForAdmin.Select(p => p.ProductId));
        // A productId filter alone narrows the list to c.
        page = await api.Post<GetProductsForAdminPagination>("/api/Product/GetProductForAdminPagination", new { number = 1, size = 2, productId = c });
        Assert.Equal(prefix + "y3", Assert.Single(page.ProductForAdmin).ProductName);

        // prefix[2..] drops the first two characters, so the search must match a substring inside
        // the name. Appending "x" limits the match to a and b, including the inactive b.
        var found = await api.Post<List<ProductAutocomplete>>("/api/Product/GetDropDownProduct", new { productName = prefix[2..] + "x" });
        Assert.Equal(new[] { a, b }, found.Select(p => p.ProductId));
    }
}
