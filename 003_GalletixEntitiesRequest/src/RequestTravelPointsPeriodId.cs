/*
 * The period id read by the travel points recalculation, report and period detail routes.
 */
namespace Welmetro.Entities.Request;

public class RequestTravelPointsPeriodId
{
    public int TravelPointsPeriodId { get; set; }
}
