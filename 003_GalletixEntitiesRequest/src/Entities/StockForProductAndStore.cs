/*
 * Gives a stock quantity and its FreeStock flag.
 */
namespace Welmetro.Entities;

public class StockForProductAndStore
{
    public int Quantity { get; set; }
    public bool FreeStock { get; set; }
}
