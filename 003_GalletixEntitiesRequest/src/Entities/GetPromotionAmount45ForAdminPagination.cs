/*
 * Pages PromotionAmount45ForAdmin rows, which carry every PromotionAmount45 field, with total
 * pages, page and size.
 */
namespace Welmetro.Entities;

public class GetPromotionAmount45ForAdminPagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<PromotionAmount45ForAdmin> PromotionAmount45ForAdmins { get; set; }
}
