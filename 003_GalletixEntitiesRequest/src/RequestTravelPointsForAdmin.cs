/*
 * Body for GetTravelPointsForAdmin: page number and size, plus user, names and period filters.
 */
namespace Welmetro.Entities.Request;

public class RequestTravelPointsForAdmin
{
    public int number { get; set; }
    public int size { get; set; }
    public int userId { get; set; }
    public string names { get; set; }
    public int travelPointsPeriodId { get; set; }
}
