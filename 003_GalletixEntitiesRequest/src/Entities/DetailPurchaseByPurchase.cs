/*
 * Carries one product line of a purchase: product id and name, quantity, and its net amount and
 * points subtotals.
 */
namespace Welmetro.Entities;

public class DetailPurchaseByPurchase
{
    public int ProductId { get; set; }
    public string ProductName { get; set; }
    public int Quantity { get; set; }
    public double SubtotalNetAmount { get; set; }
    public double SubtotalPoints { get; set; }
}
