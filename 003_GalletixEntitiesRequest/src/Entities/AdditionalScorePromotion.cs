/*
 * Holds an extra score percentage valid between StartDate and EndDate.
 */
namespace Welmetro.Entities;

public class AdditionalScorePromotion
{
    public double AdditionalPercentage { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}
