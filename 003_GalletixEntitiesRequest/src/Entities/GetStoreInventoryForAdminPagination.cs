/*
 * Pages StoreInventoryForAdmin rows, each a store with a Products figure, plus the paging values.
 */
namespace Welmetro.Entities;

public class GetStoreInventoryForAdminPagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<StoreInventoryForAdmin> StoreInventoryForAdmin { get; set; }
}
