/*
 * Pages PurchasesByUser rows with total pages, current page and page size.
 */
namespace Welmetro.Entities;

public class GetPurchasesByUserPagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<PurchasesByUser> PurchasesByUsers { get; set; }
}
