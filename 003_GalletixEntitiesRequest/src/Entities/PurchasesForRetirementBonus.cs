/*
 * Gives a user's real points; PurchasesForPatronBonus has the same members but is a separate type.
 */
namespace Welmetro.Entities;

public class PurchasesForRetirementBonus
{
    public int UserId { get; set; }
    public double RealPoints { get; set; }
}
