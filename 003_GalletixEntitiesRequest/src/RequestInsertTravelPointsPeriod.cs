/*
 * Carries a new travel points period with its creation time and user; its lower camel case names
 * differ from those in TravelPointsPeriod.
 */
namespace Welmetro.Entities.Request;

public class RequestInsertTravelPointsPeriod
{
    public string periodName { get; set; }
    public double minimumPoints { get; set; }
    public DateTime startDate { get; set; }
    public DateTime endDate { get; set; }
    public int status { get; set; }
    public DateTime creationTime { get; set; }
    public int creationUser { get; set; }
}
