/*
 * Summarizes one wholesale order: id, creation time, gross and net amounts, quantity, payment
 * type, statuses and purchase type id. OrderWholesaleForAdmin adds the store to these.
 */
namespace Welmetro.Entities;

public class OrderWholesaleHistorical
{
    public int WholesaleOrderId { get; set; }
    public DateTime CreationTime { get; set; }
    public double GrossAmount { get; set; }
    public double NetAmount { get; set; }
    public int Quantity { get; set; }
    public string TypePayment { get; set; }
    public string StatusPurchase { get; set; }
    public string ShippingStatus { get; set; }
    public int TypePurchaseWholesaleId { get; set; }
}
