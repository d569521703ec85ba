/*
 * Lists a store with its address and a wholesale flag.
 */
namespace Welmetro.Entities;

public class StoresForShopping
{
    public int StoreId { get; set; }
    public string StoreName { get; set; }
    public string Address { get; set; }
    public bool IsWholesale { get; set; }
}
