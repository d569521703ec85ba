/*
 * Gives the total commission for one commission period, by period id and name.
 */
namespace Welmetro.Entities;

public class HistoricalCommission
{
    public int CommissionPeriodId { get; set; }
    public string PeriodName { get; set; }
    public double TotalCommission { get; set; }
}
