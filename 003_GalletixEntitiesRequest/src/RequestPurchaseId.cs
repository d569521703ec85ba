/*
 * Wraps one purchase id, whose name is in lower camel case.
 */
namespace Welmetro.Entities.Request;

public class RequestPurchaseId
{
    public int purchaseId { get; set; }
}
