/*
 * Gives one user's real points; it has the same shape as PurchasesForRetirementBonus.
 */
namespace Welmetro.Entities;

public class PurchasesForPatronBonus
{
    public int UserId { get; set; }
    public double RealPoints { get; set; }
}
