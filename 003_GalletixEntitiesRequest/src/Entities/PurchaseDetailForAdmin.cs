/*
 * Adds nothing to DetailPurchaseByPurchase and shares every member under another type name.
 */
namespace Welmetro.Entities;

public class PurchaseDetailForAdmin : DetailPurchaseByPurchase
{
}
