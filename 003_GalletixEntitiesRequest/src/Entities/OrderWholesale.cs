/*
 * Holds a wholesale order header with amounts, quantity, warehouse, store, statuses, purchase and
 * payment types, and audit fields. The class has no order id of its own, while
 * OrderWholesaleDetail rows do carry a WholesaleOrderId.
 */
namespace Welmetro.Entities;

public class OrderWholesale
{
    public int WarehouseId { get; set; }
    public double GrossAmount { get; set; }
    public double NetAmount { get; set; }
    public int Quantity { get; set; }
    public int StoreId { get; set; }
    public string StatusPurchase { get; set; }
    public string ShippingStatus { get; set; }
    public int TypePurchaseWholesaleId { get; set; }
    public string TypePayment { get; set; }
    /// <summary>
    /// A null value here means no payment date was set, whereas the other DateTime fields cannot be
    /// null and default to DateTime.MinValue.
    /// </summary>
    public DateTime? PaymentDate { get; set; }
    public DateTime CreationTime { get; set; }
    public DateTime LastModifierTime { get; set; }
    public int CreationUser { get; set; }
    public int LastModifierUser { get; set; }
}
