/*
 * Holds one user's id and real points for travel points recalculation.
 */
namespace Welmetro.Entities;

public class DataForRecalculationTravelPoints
{
    public int UserId { get; set; }
    public double RealPoints { get; set; }
}
