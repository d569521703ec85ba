/*
 * Pages ProductStore rows; it has the same shape as GetProductsPaginationForWholesale but is a
 * separate type.
 */
namespace Welmetro.Entities;

public class GetProductsPagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<ProductStore> ProductStore { get; set; }
}
