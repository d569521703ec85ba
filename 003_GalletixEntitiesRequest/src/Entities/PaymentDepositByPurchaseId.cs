/*
 * Records a deposit payment for a purchase: bank, operating number, image URL, payment date, and
 * creation and modification audit fields.
 */
namespace Welmetro.Entities;

public class PaymentDepositByPurchaseId
{
    public int PurchaseId { get; set; }
    public string Bank { get; set; }
    public string OperatingNumber { get; set; }
    public string ImageUrl { get; set; }
    public DateTime PaymentDate { get; set; }
    public DateTime CreationTime { get; set; }
    public DateTime LastModifierTime { get; set; }
    public int CreationUser { get; set; }
    public int LastModifierUser { get; set; }
}
