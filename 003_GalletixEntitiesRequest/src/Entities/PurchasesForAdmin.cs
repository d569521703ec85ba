/*
 * Shapes one purchase row for the admin list with ids, buyer and patron names, amounts, points,
 * purchase type, store, payment type, statuses and an image URL.
 */
namespace Welmetro.Entities;

public class PurchasesForAdmin
{
    public int PurchaseId { get; set; }
    /// <summary>
    /// Creation and payment dates and hours are preformatted strings rather than DateTime values,
    /// so any sorting or comparison on them is textual.
    /// </summary>
    public string CreationDate { get; set; }
    public string CreationHour { get; set; }
    public string PaymentDate { get; set; }
    public string PaymentHour { get; set; }
    public int UserId { get; set; }
    public string Names { get; set; }
    public string LastName { get; set; }
    public string Patron { get; set; }
    public double NetAmount { get; set; }
    public double RealPoints { get; set; }
    public double PromotionPoints { get; set; }
    public string NameTypePurchase { get; set; }
    public string StoreName { get; set; }
    public string TypePayment { get; set; }
    public string StatusPurchase { get; set; }
    public string ShippingStatus { get; set; }
    public int TypePurchaseId { get; set; }
    public int StoreId { get; set; }
    public string ImageUrl { get; set; }
}
