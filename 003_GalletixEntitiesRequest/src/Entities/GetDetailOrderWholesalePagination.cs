/*
 * Wraps one page of wholesale order lines with page number, page size and total page count; the
 * list stays null until it is set.
 */
namespace Welmetro.Entities;

public class GetDetailOrderWholesalePagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<OrderWholesaleDetailByWholesaleOrderId> OrderWholesaleDetailByWholesaleOrderIds { get; set; }
}
