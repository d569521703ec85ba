/*
 * Pages UserCommissionForAdmin rows with total pages, current page and page size.
 */
namespace Welmetro.Entities;

public class GetUserCommissionPagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<UserCommissionForAdmin> UserCommissionForAdmin { get; set; }
}
