/*
 * Holds a purchase header with buyer, store, gross and net amounts, three points totals, quantity,
 * statuses, purchase type, receipt and payment fields, and audit data. The class carries no
 * purchase id, while PurchaseDetail rows do carry one.
 */
namespace Welmetro.Entities;

public class Purchases
{
    public int UserId { get; set; }
    public double GrossAmount { get; set; }
    public double NetAmount { get; set; }
    public double RealPoints { get; set; }
    public double PromotionPoints { get; set; }
    public double PointsWholesale { get; set; }
    public int Quantity { get; set; }
    public int StoreId { get; set; }
    public string StatusPurchase { get; set; }
    public string ShippingStatus { get; set; }
    /// <summary>
    /// This is a plain int, so comparing it with an EnumTypePurchase value needs a cast.
    /// </summary>
    public int TypePurchaseId { get; set; }
    public string Receipt { get; set; }
    public string DocumentReceipt { get; set; }
    public string TypeDocumentReceipt { get; set; }
    public string TypePayment { get; set; }
    public DateTime CreationTime { get; set; }
    public DateTime LastModifierTime { get; set; }
    public int CreationUser { get; set; }
    public int LastModifierUser { get; set; }
}
