/*
 * Carries the values for one school bonus history row: user, commission period, range, rule id,
 * amount and creation time.
 */
namespace Welmetro.Entities;

public class InsertHistorySchoolBonus
{
    public int UserId { get; set; }
    public int CommissionPeriodId { get; set; }
    public int RangeId { get; set; }
    public int RulesSchoolBonusId { get; set; }
    public double Amount { get; set; }
    public DateTime CreationTime { get; set; }
}
