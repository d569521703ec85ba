/*
 * Defines a travel points period with name, minimum points, start and end dates and an integer
 * status; two admin types inherit it unchanged.
 */
namespace Welmetro.Entities;

public class TravelPointsPeriod
{
    public int TravelPointsPeriodId { get; set; }
    public string PeriodName { get; set; }
    public double MinimumPoints { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public int Status { get; set; }
}
