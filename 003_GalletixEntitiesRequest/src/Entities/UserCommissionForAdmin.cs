/*
 * Lists a commission row with commission and user ids, names, period name, five bonus amounts and
 * a TotalCommission that the class does not compute.
 */
namespace Welmetro.Entities;

public class UserCommissionForAdmin
{
    public int CommissionId { get; set; }
    public int UserId { get; set; }
    public string Names { get; set; }
    public string LastName { get; set; }
    public string PeriodName { get; set; }
    public double PatronBonus { get; set; }
    public double RetirementBonus { get; set; }
    public double RtiBonus { get; set; }
    public double TeamBonus { get; set; }
    public double SchoolBonus { get; set; }
    public double TotalCommission { get; set; }
}
