/*
 * Carries a purchase id, a creation time held as a string, three point values, purchase type and
 * store ids, and payment, purchase status and shipping status texts.
 */
namespace Welmetro.Entities.Request;

public partial class RequestUpdatePurchaseAdmin
{
    public int PurchaseId { get; set; }

    public string CreationTime { get; set; } = null!;

    public double RealPoints { get; set; }

    public double PromotionPoints { get; set; }

    public double PointsWholesale { get; set; }

    public int TypePurchaseId { get; set; }

    public int StoreId { get; set; }

    public string? TypePayment { get; set; }

    public string? StatusPurchase { get; set; }

    public string ShippingStatus { get; set; } = null!;
}
