/*
 * Pairs a product id with its name for autocomplete lookups.
 */
namespace Welmetro.Entities;

public class ProductAutocomplete
{
    public int ProductId { get; set; }
    public string ProductName { get; set; }
}
