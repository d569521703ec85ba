/*
 * Submits deposit payment data for a purchase: bank, operating number, image URL and payment date.
 */
namespace Welmetro.Entities.Request;

public class RequestPaymentDeposit
{
    public int PurchaseId { get; set; }
    public string Bank { get; set; }
    public string OperatingNumber { get; set; }
    public string ImageUrl { get; set; }
    public DateTime PaymentDate { get; set; }
}
