/*
 * Carries a promotion's id, evaluated points, quantity and active flag. The evaluation and run
 * windows are split into eight nullable strings, one each for start and end dates and hours,
 * unlike the DateTime fields of RequestInsertPromotionAmount45.
 */
namespace Welmetro.Entities.Request;

public partial class RequestEditablePromotionAmount45
{

    /// <summary>
    /// Nullable, so an unset id stays null rather than zero.
    /// </summary>
    public int? PromotionAmountId { get; set; }

    public double PointsEvaluated { get; set; }

    public int Quantity { get; set; }

    public string? StartDatePromotionEvaluation { get; set; }

    public string? StartHourPromotionEvaluation { get; set; }
    public string? EndDatePromotionEvaluation { get; set; }

    public string? EndHourPromotionEvaluation { get; set; }
    public string? StartDatePromotionRun { get; set; }

    public string? StartHourPromotionRun { get; set; }

    public string? EndDatePromotionRun { get; set; }

    public string? EndHourPromotionRun { get; set; }

    public bool Active { get; set; }

}
