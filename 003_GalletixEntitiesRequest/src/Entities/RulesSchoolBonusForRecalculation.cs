/*
 * Gives a school bonus rule's id, range, number of times won and amount.
 */
namespace Welmetro.Entities;

public class RulesSchoolBonusForRecalculation
{
    public int RulesSchoolBonusId { get; set; }
    public int RangeId { get; set; }
    public int NumberOfTimesWon { get; set; }
    public double Amount { get; set; }
}
