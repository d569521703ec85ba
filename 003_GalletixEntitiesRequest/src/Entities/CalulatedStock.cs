/*
 * Carries a client discount, a product-store record and a message together.
 */
namespace Welmetro.Entities;

public class CalulatedStock
{
    public double discountClient { get; set; }
    public ProductStore productStore { get; set; }
    public string Message { get; set; }
}
