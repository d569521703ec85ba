/*
 * Presents a product for shopping with descriptive fields, price, category, three points values,
 * discount and two promotion flags; both product page wrappers list this type.
 */
namespace Welmetro.Entities;

public class ProductStore
{
    public int ProductId { get; set; }
    public string ProductName { get; set; }
    public string Description { get; set; }
    public string ImageName { get; set; }
    public double Price { get; set; }
    public string Category { get; set; }
    public double ActivationPoints { get; set; }
    public double NetworkPoints { get; set; }
    public double PointsWholesale { get; set; }
    public double Discount { get; set; }
    public bool PromotionPrice { get; set; }
    public bool PromotionPoints { get; set; }
}
