/*
 * Pairs a store id with its wholesale commission amount.
 */
namespace Welmetro.Entities;

public class PurchaseCommissionWholesale
{
    public int StoreId { get; set; }
    public double CommissionWholesale { get; set; }
}
