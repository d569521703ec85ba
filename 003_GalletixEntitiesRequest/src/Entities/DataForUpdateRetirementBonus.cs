/*
 * Adds a period, a user and a retirement bonus amount to the inherited retirement bonus detail.
 */
namespace Welmetro.Entities;

public class DataForUpdateRetirementBonus : DetailRetirementBonus
{
    public int CommissionPeriodId { get; set; }
    public int UserId { get; set; }
    public double RetirementBonus { get; set; }
}
