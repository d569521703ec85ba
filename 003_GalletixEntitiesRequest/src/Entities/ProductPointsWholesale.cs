/*
 * Pairs a product id with its wholesale points.
 */
namespace Welmetro.Entities;

public class ProductPointsWholesale
{
    public int ProductId { get; set; }
    public double PointsWholesale { get; set; }
}
