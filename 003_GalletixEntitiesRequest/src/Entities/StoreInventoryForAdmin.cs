/*
 * Gives a store's id and name with an integer Products value.
 */
namespace Welmetro.Entities;

public class StoreInventoryForAdmin
{
    public int StoreId { get; set; }
    public string StoreName { get; set; }
    public int Products { get; set; }
}
