/*
 * Lists one product in store inventory: inventory row id, product, quantity and FreeStock flag.
 */
namespace Welmetro.Entities;

public class DetailStoreInventoryForAdmin
{
    public int StoreInventoryId { get; set; }
    public int ProductId { get; set; }
    public string ProductName { get; set; }
    public int Quantity { get; set; }
    public bool FreeStock { get; set; }
}
