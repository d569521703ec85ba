/*
 * Describes a purchase type with id, name, subtype id, points and price to purchase, and discount.
 */
namespace Welmetro.Entities;

public class TypePurchases
{
    public int TypePurchaseId { get; set; }
    public string Name { get; set; }
    public int SubTypePurchaseId { get; set; }
    public double PointsToPurchase { get; set; }
    public double PriceToPurchase { get; set; }
    public double Discount { get; set; }
}
