/*
 * Body for UpdateTravelPointsPeriod; its dates bind as DateTime, so System.Text.Json only accepts
 * them as ISO 8601 text.
 */
namespace Welmetro.Entities.Request;

public class RequestUpdateTravelPointsPeriod
{
    public int travelPointsPeriodId { get; set; }
    public string periodName { get; set; }
    public double minimumPoints { get; set; }
    public DateTime startDate { get; set; }
    public DateTime endDate { get; set; }
    public int status { get; set; }
    public DateTime lastModifierTime { get; set; }
    public int lastModifierUset { get; set; }
}
