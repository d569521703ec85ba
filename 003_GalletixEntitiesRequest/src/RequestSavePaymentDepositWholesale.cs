/*
 * Body for SavePaymentDepositWholesale; in the tests a paymentDate of 03/05/2024 is accepted and
 * 2024-05-03 is refused.
 */
namespace Welmetro.Entities.Request;

public class RequestSavePaymentDepositWholesale
{
    public int wholesaleOrderId { get; set; }
    public string paymentDate { get; set; }
    public string bank { get; set; }
    public string imageUrl { get; set; }
    public string operatingNumber { get; set; }
}
