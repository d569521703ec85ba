/*
 * Shares UpdateTeamBonusCommission's user, period and amount, and can be passed wherever that type
 * is expected.
 */
namespace Welmetro.Entities;

public class UpdateSchoolBonusCommission : UpdateTeamBonusCommission
{
}
