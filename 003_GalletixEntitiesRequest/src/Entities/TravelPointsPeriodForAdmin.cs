namespace Welmetro.Entities;

/// <summary>
/// Adds no members; mirrors DetailTravelPointsPeriodForAdmin over the same base.
/// </summary>
public class TravelPointsPeriodForAdmin : TravelPointsPeriod
{
}
