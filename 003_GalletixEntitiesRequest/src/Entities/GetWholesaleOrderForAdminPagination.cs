/*
 * Pages OrderWholesaleForAdmin rows, which hold the historical order fields plus store id and
 * name.
 */
namespace Welmetro.Entities;

public class GetWholesaleOrderForAdminPagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<OrderWholesaleForAdmin> OrderWholesaleForAdmins { get; set; }
}
