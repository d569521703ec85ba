/*
 * Holds one product line of a wholesale order, tied to the order by WholesaleOrderId, with gross
 * and net subtotals.
 */
namespace Welmetro.Entities;

public class OrderWholesaleDetail
{
    public int WholesaleOrderId { get; set; }
    public int ProductId { get; set; }
    public int Quantity { get; set; }
    public double SubtotalGrossAmount { get; set; }
    public double SubtotalNetAmount { get; set; }
}
