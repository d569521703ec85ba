/*
 * Carries a new purchase with buyer, purchase type, store, gross and net amounts, three points
 * totals, quantity, status, receipt and payment fields, and its product lines.
 */
namespace Welmetro.Entities.Request;

public class RequestPurchases
{
    public int UserId { get; set; }
    public int TypePurchaseId { get; set; }
    public int StoreId { get; set; }
    public double GrossAmount { get; set; }
    public double NetAmount { get; set; }
    public double RealPoints { get; set; }
    public double PromotionPoints { get; set; }
    public double PointsWholesale { get; set; }
    public int Quantity { get; set; }
    public string StatusPurchase { get; set; }
    public string Receipt { get; set; }
    public string DocumentReceipt { get; set; }
    public string TypeDocumentReceipt { get; set; }
    public string TypePayment { get; set; }
    /// <summary>
    /// This stays null until it is assigned; nothing here checks that the line subtotals add up to
    /// the header amounts or points.
    /// </summary>
    public List<PurchaseDetail> purchaseDetail { get; set; }

    /// <summary>
    /// Inside this class, this nested PurchaseDetail takes precedence over
    /// Welmetro.Entities.PurchaseDetail, so purchaseDetail holds these lines, which add ProductName
    /// and lack PurchaseId.
    /// </summary>
    public class PurchaseDetail
    {
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int Quantity { get; set; }
        public double SubtotalPoints { get; set; }
        public double SubtotalGrossAmount { get; set; }
        public double SubtotalPointsNetwork { get; set; }
        public double SubtotalNetAmount { get; set; }
        public double SubtotalPointsWholesale { get; set; }
    }
}
