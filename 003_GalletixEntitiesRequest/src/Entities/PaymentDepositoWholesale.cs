/*
 * Records a wholesale order deposit with the same data as PaymentDepositByPurchaseId, but its
 * property names are lower camel case, so any code that matches names by exact case must use these
 * spellings.
 */
namespace Welmetro.Entities;

public class PaymentDepositoWholesale
{
    public int wholesaleOrderId { get; set; }
    public DateTime paymentDate { get; set; }
    public string bank { get; set; }
    public string imageUrl { get; set; }
    public string operatingNumber { get; set; }
    public DateTime creationTime { get; set; }
    public DateTime lastModifierTime { get; set; }
    public int creationUser { get; set; }
    public int lastModifierUser { get; set; }
}
