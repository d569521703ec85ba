/*
 * Carries a promotion id, evaluated points, quantity and an active flag, with no dates.
 */
namespace Welmetro.Entities.Request;

public partial class RequestTest
{

    public int PromotionAmountId { get; set; }

    public double PointsEvaluated { get; set; }

    public int Quantity { get; set; }

    public bool Active { get; set; }
}
