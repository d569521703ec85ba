/*
 * Stores a user's PatronBonus, RetirementBonus and RtiBonus for a commission period, with audit
 * fields.
 */
namespace Welmetro.Entities;

public class UserCommission
{
    public int UserId { get; set; }
    public int CommissionPeriodId { get; set; }
    public double PatronBonus { get; set; }
    public double RetirementBonus { get; set; }
    public double RtiBonus { get; set; }
    public DateTime CreationTime { get; set; }
    public DateTime LastModifierTime { get; set; }
    public int CreationUser { get; set; }
    public int LastModifierUser { get; set; }
}
