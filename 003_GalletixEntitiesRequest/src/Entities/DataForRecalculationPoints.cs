/*
 * Pairs a user with real points, promotion points and a purchase subtype id.
 */
namespace Welmetro.Entities;

public class DataForRecalculationPoints
{
    public int UserId { get; set; }
    public double RealPoints { get; set; }
    public double PromotionPoints { get; set; }
    public int SubTypePurchaseId { get; set; }
}
