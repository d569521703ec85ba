/*
 * Reduces an inventory line to product name and quantity for reporting.
 */
namespace Welmetro.Entities;

public class DetailStoreInventoryReport
{
    public string ProductName { get; set; }
    public int Quantity { get; set; }
}
