/*
 * Links a product to an original product with a quantity.
 */
namespace Welmetro.Entities;

public class ProductPackage
{
    public int ProductId { get; set; }
    public int OriginalProductId { get; set; }
    public int Quantity { get; set; }
}
