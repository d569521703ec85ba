/*
 * Adds a double Elite value to the inherited user and range ids.
 */
namespace Welmetro.Entities;

public class UserEvaluationForTeamBonus : UserEvaluationForSchoolBonus
{
    public double Elite { get; set; }
}
