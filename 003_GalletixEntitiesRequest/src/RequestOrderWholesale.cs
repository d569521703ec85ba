/*
 * Carries a new wholesale order: header amounts, quantity, store, warehouse, status, purchase and
 * payment types, and its product lines.
 */
namespace Welmetro.Entities.Request;

public class RequestOrderWholesale
{
    public int WarehouseId { get; set; }
    public int StoreId { get; set; }
    public double GrossAmount { get; set; }
    public double NetAmount { get; set; }
    public int Quantity { get; set; }
    public string StatusPurchase { get; set; }
    public int TypePurchaseWholesaleId { get; set; }
    public string TypePayment { get; set; }
    public List<OrderWholesaleDetail> orderWholesaleDetail { get; set; }

    /// <summary>
    /// orderWholesaleDetail lists this nested type, not Welmetro.Entities.OrderWholesaleDetail,
    /// because inside the class the nested name takes precedence; it has no WholesaleOrderId.
    /// </summary>
    public class OrderWholesaleDetail
    {
        public int ProductId { get; set; }
        public int Quantity { get; set; }
        public double SubtotalGrossAmount { get; set; }
        public double SubtotalNetAmount { get; set; }
    }
}
