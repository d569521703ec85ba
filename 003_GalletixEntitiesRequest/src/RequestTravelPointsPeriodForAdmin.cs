/*
 * Body for GetTravelPointsPeriodForAdmin: a page number and size with a period-name filter.
 */
namespace Welmetro.Entities.Request;

public class RequestTravelPointsPeriodForAdmin
{
    public int number { get; set; }
    public int size { get; set; }
    public string periodName { get; set; }
}
