/*
 * Gives an original product id together with a quantity.
 */
namespace Welmetro.Entities;

public class OriginalProducts
{
    public int OriginalProductId { get; set; }
    public int Quantity { get; set; }
}
