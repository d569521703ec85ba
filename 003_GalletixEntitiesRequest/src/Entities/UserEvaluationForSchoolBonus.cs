/*
 * Pairs a user id with a range id; UserEvaluationForTeamBonus adds Elite to these.
 */
namespace Welmetro.Entities;

public class UserEvaluationForSchoolBonus
{
    public int UserId { get; set; }
    public int RangeId { get; set; }
}
