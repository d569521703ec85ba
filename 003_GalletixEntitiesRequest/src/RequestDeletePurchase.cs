/*
 * Carries a single purchase id, which stays zero unless set.
 */
namespace Welmetro.Entities.Request;

public partial class RequestDeletePurchase
{
    public int purchaseId { get; set; }
}
