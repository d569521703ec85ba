/*
 * Pages TravelPointsPeriodForAdmin rows; the list is null, not empty, until it is assigned.
 */
namespace Welmetro.Entities;

public class GetTravelPointsPeriodPagination
{
    public int TotalPages { get; set; }
    public int Page { get; set; }
    public int Size { get; set; }
    public List<TravelPointsPeriodForAdmin> TravelPointsPeriodForAdmin { get; set; }
}
