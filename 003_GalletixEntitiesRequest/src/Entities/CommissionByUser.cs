/*
 * Holds one user's commission for a period: the period id and name, six separate bonus amounts, a
 * total and an amount still to collect. It also carries lists of historical commissions and of
 * patron and retirement bonus detail. TotalCommission is stored as its own value; nothing here
 * computes it from the bonuses.
 */
namespace Welmetro.Entities;

public class CommissionByUser
{
    public int CommissionId { get; set; }
    public int UserId { get; set; }
    public int CommissionPeriodId { get; set; }
    public string PeriodName { get; set; }
    public double PatronBonus { get; set; }
    public double RetirementBonus { get; set; }
    public double RtiBonus { get; set; }
    public double ExtraBonus { get; set; }
    public double TeamBonus { get; set; }
    public double SchoolBonus { get; set; }
    public double TotalCommission { get; set; }
    public double CommissionToBeCollected { get; set; }
    public List<HistoricalCommission> HistoricalCommission { get; set; }
    public List<DetailPatronBonus> DetailPatronBonus { get; set; }
    public List<DetailRetirementBonus> detailRetirementBonus { get; set; }
}
