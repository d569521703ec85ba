/*
 * Pages the product lines of one purchase with TotalPages, Page and Size beside the
 * DetailPurchaseByPurchase rows.
 */
namespace Welmetro.Entities;

public class GetDetailPurchaseByPurchasePagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<DetailPurchaseByPurchase> DetailPurchaseByPurchases { get; set; }
}
