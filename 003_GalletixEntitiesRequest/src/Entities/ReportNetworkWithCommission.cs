/*
 * Reports a user's network figures for one period: PP, VG and a status text, with four bonus
 * amounts and a TotalCommission that the class does not derive from them.
 */
namespace Welmetro.Entities;

public class ReportNetworkWithCommission
{
    public string PeriodName { get; set; }
    public int UserId { get; set; }
    public string Names { get; set; }
    public string LastName { get; set; }
    public double PP { get; set; }
    public double VG { get; set; }
    public string Status { get; set; }
    public double PatronBonus { get; set; }
    public double RetirementBonus { get; set; }
    public double RtiBonus { get; set; }
    public double ExtraBonus { get; set; }
    public double TotalCommission { get; set; }
}
