/*
 * Gives a team bonus rule's range id, VIP200 value and limit.
 */
namespace Welmetro.Entities;

public class RulesTeamBonusForRecalculation
{
    public int RangeId { get; set; }
    public double VIP200 { get; set; }
    public double Limit { get; set; }
}
