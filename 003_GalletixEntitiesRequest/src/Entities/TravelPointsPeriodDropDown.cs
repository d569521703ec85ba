/*
 * Pairs a travel points period id with its name.
 */
namespace Welmetro.Entities;

public class TravelPointsPeriodDropDown
{
    public int TravelPointsPeriodId { get; set; }
    public string PeriodName { get; set; }
}
