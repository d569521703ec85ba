/*
 * Summarizes a purchase with the buyer's id and names, net amount, purchase and shipping status,
 * and creation time.
 */
namespace Welmetro.Entities;

public class PurchasesByWholesale
{
    public int PurchaseId { get; set; }
    public int UserId { get; set; }
    public string Names { get; set; }
    public string LastName { get; set; }
    public double NetAmount { get; set; }
    public string StatusPurchase { get; set; }
    public string ShippingStatus { get; set; }
    public DateTime CreationTime { get; set; }
}
