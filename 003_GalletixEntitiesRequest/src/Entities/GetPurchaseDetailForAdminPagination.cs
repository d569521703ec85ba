/*
 * Pages PurchaseDetailForAdmin rows; EditPurchaseAdmin embeds this wrapper beside its editable
 * purchase fields.
 */
namespace Welmetro.Entities;

public class GetPurchaseDetailForAdminPagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<PurchaseDetailForAdmin> PurchaseDetailForAdmin { get; set; }
}
