/*
 * Carries every editable product field, including the three points values, discount, promotion
 * flags, original product link and multipack count, plus the last modifier time and user.
 */
using Welmetro.Entities.Request;

namespace Welmetro.Entities;

public class ProductEdit
{
    public int ProductId { get; set; }
    public bool Active { get; set; }
    public bool WholesaleVisualisable { get; set; }
    public string ProductName { get; set; }
    public string Description { get; set; }
    public string ImageName { get; set; }
    public double Price { get; set; }
    public string Category { get; set; }
    public double ActivationPoints { get; set; }
    public double NetworkPoints { get; set; }
    public double PointsWholesale { get; set; }
    public double Discount { get; set; }
    public bool IsOriginalProduct { get; set; }
    /// <summary>
    /// This is a plain int, so it stays 0 when no original product id is set.
    /// </summary>
    public int IdOriginalProduct { get; set; }
    public int Multipack { get; set; }
    public string CodeGalletix { get; set; }
    public bool PromotionPrice { get; set; }
    public bool PromotionPoints { get; set; }
    /// <summary>
    /// Package contents come both as this list and as the productPackageJson string; nothing in the
    /// class keeps the two in step.
    /// </summary>
    public List<ProductPackageBySaveProduct> productPackages { get; set; }
    public string productPackageJson { get; set; }
    public DateTime LastModifierTime { get; set; }
    public int LastModifierUser { get; set; }
}
