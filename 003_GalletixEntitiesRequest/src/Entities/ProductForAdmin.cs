/*
 * Lists a product with id, name, price, category, and flags for active, original product and
 * wholesale visibility.
 */
namespace Welmetro.Entities;

public class ProductForAdmin
{
    public int ProductId { get; set; }
    public string ProductName { get; set; }
    public double Price { get; set; }
    public string Category { get; set; }
    public bool Active { get; set; }
    public bool IsOriginalProduct { get; set; }
    public bool WholesaleVisualisable { get; set; }
}
