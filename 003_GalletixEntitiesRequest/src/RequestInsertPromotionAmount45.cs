/*
 * Carries a promotion's evaluated points, quantity and active flag, its evaluation and run windows
 * as DateTime values, and the creating user and time. It has no id field, unlike
 * RequestUpdatePromotionAmount45.
 */
using System;

namespace Welmetro.Entities.Request;

public partial class RequestInsertPromotionAmount45
{
    public double PointsEvaluated { get; set; }

    public int Quantity { get; set; }

    public DateTime StartDatePromotionEvaluation { get; set; }

    public DateTime EndDatePromotionEvaluation { get; set; }

    public DateTime StartDatePromotionRun { get; set; }

    public DateTime EndDatePromotionRun { get; set; }

    public bool Active { get; set; }

    public DateTime CreationTime { get; set; }

    public int CreationUser { get; set; }

}
