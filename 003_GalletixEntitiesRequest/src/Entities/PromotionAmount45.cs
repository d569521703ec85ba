/*
 * Defines a PromotionAmount45 entry with points evaluated, quantity, an active flag, and two
 * separate date ranges, one for evaluation and one for the run.
 */
namespace Welmetro.Entities;

public class PromotionAmount45
{
    public int PromotionAmountId { get; set; }
    public double PointsEvaluated { get; set; }
    public int Quantity { get; set; }
    public DateTime StartDatePromotionEvaluation { get; set; }
    public DateTime EndDatePromotionEvaluation { get; set; }
    public DateTime StartDatePromotionRun { get; set; }
    public DateTime EndDatePromotionRun { get; set; }
    public bool Active { get; set; }
}
