/*
 * Pages ProductForAdmin rows with total pages, current page and page size.
 */
namespace Welmetro.Entities;

public class GetProductsForAdminPagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<ProductForAdmin> ProductForAdmin { get; set; }
}
