/*
 * Extends OrderWholesaleHistorical with the store's id and name.
 */
namespace Welmetro.Entities;

public class OrderWholesaleForAdmin : OrderWholesaleHistorical
{
    public int StoreId { get; set; }
    public string StoreName { get; set; }
}
