/*
 * Stores one purchase line: purchase and product ids, quantity, and subtotals for points, network
 * points, wholesale points, and gross and net amounts.
 */
namespace Welmetro.Entities;

public class PurchaseDetail
{
    public int PurchaseId { get; set; }
    public int ProductId { get; set; }
    public int Quantity { get; set; }
    public double SubtotalPoints { get; set; }
    public double SubtotalGrossAmount { get; set; }
    public double SubtotalPointsNetwork { get; set; }
    public double SubtotalNetAmount { get; set; }
    public double SubtotalPointsWholesale { get; set; }
}
