/*
 * Adds nothing to TravelPointsPeriod; it is a separate type that shares all its members.
 */
namespace Welmetro.Entities;

public class DetailTravelPointsPeriodForAdmin : TravelPointsPeriod
{
}
