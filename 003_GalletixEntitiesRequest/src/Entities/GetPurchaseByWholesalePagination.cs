/*
 * Pages PurchasesByWholesale rows, each a purchase summary with buyer names, net amount and
 * statuses.
 */
namespace Welmetro.Entities;

public class GetPurchaseByWholesalePagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<PurchasesByWholesale> PurchasesByWholesale { get; set; }
}
