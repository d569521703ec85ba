/*
 * Body for UpdateCommissionUserByCommissionId: the commission id plus six bonus amounts, each held
 * as a double.
 */
namespace Welmetro.Entities.Request;

public class RequestUpdateCommissionByCommissionId
{
    public int CommissionId { get; set; }
    public double PatronBonus { get; set; }
    public double RetirementBonus { get; set; }
    public double RtiBonus { get; set; }
    public double ExtraBonus { get; set; }
    public double TeamBonus { get; set; }
    public double SchoolBonus { get; set; }
}
