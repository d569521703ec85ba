/*
 * Pairs a store id and name with one amount.
 */
namespace Welmetro.Entities;

public class InformationWholesale
{
    public int StoreId { get; set; }
    public string StoreName { get; set; }
    public double Amount { get; set; }
}
