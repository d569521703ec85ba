/*
 * Sets an amount for one user in one commission period.
 */
namespace Welmetro.Entities;

public class UpdateTeamBonusCommission
{
    public int UserId { get; set; }
    public int CommissionPeriodId { get; set; }
    public double Amount { get; set; }
}
