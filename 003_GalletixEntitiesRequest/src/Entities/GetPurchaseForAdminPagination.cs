/*
 * Pages PurchasesForAdmin rows; the list property is named PurchaseForAdmin, in the singular.
 */
namespace Welmetro.Entities;

public class GetPurchaseForAdminPagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<PurchasesForAdmin> PurchaseForAdmin { get; set; }
}
