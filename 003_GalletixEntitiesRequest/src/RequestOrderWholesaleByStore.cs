/*
 * Reuses RequestPurchaseByWholesale's page number, size and store id unchanged.
 */
namespace Welmetro.Entities.Request;

public class RequestOrderWholesaleByStore : RequestPurchaseByWholesale
{
}
