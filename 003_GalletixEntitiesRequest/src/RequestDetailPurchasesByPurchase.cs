/*
 * Reuses all RequestEditPurchaseAndDetail members under a separate type name.
 */
namespace Welmetro.Entities.Request;

public class RequestDetailPurchasesByPurchase : RequestEditPurchaseAndDetail
{
}
