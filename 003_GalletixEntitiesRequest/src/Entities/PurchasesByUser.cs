/*
 * Summarizes one purchase for listing: id, creation time, net amount, real points, quantity,
 * purchase type name, payment type and statuses; it has no user id.
 */
namespace Welmetro.Entities;

public class PurchasesByUser
{
    public int PurchaseId { get; set; }
    public DateTime CreationTime { get; set; }
    public double NetAmount { get; set; }
    public double RealPoints { get; set; }
    public int Quantity { get; set; }
    public string NameTypePurchase { get; set; }
    public string TypePayment { get; set; }
    public string StatusPurchase { get; set; }
    public string ShippingStatus { get; set; }
}
