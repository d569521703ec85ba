/*
 * Shows a wholesale order line with the product name and without an order id, as it is listed
 * under one order.
 */
namespace Welmetro.Entities;

public class OrderWholesaleDetailByWholesaleOrderId
{
    public int ProductId { get; set; }
    public string ProductName { get; set; }
    public int Quantity { get; set; }
    public double SubtotalGrossAmount { get; set; }
    public double SubtotalNetAmount { get; set; }
}
