/*
 * Carries a page number, page size and user id for PurchasesByUserPagination.
 */
namespace Welmetro.Entities.Request;

public class RequestPurchasesByUser
{
    public int number { get; set; }
    public int size { get; set; }
    public int userId { get; set; }
}
