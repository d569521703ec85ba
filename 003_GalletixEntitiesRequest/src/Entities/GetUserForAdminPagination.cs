/*
 * Pages UserForAdmin rows; the list property is named UsersForAdmin.
 */
namespace Welmetro.Entities;

public class GetUserForAdminPagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<UserForAdmin> UsersForAdmin { get; set; }
}
