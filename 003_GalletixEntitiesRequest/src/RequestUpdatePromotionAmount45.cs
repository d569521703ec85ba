/*
 * Carries the fields of RequestInsertPromotionAmount45 with a promotion id added, and a
 * last-modifier time and user in place of the creation pair. All four window bounds are DateTime
 * values.
 */
using System;

namespace Welmetro.Entities.Request;

public partial class RequestUpdatePromotionAmount45
{
    public int PromotionAmountId { get; set; }

    public double PointsEvaluated { get; set; }

    public int Quantity { get; set; }

    public DateTime StartDatePromotionEvaluation { get; set; }

    public DateTime EndDatePromotionEvaluation { get; set; }

    public DateTime StartDatePromotionRun { get; set; }

    public DateTime EndDatePromotionRun { get; set; }

    public bool Active { get; set; }

    public DateTime LastModifierTime { get; set; }

    public int LastModifierUser { get; set; }

}
