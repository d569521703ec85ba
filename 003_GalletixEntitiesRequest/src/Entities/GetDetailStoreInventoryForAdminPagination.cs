/*
 * Pages admin inventory lines; nothing in the class ties the list length to Size or Page.
 */
namespace Welmetro.Entities;

public class GetDetailStoreInventoryForAdminPagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<DetailStoreInventoryForAdmin> DetailStoreInventoryForAdmin { get; set; }
}
