/*
 * Carries a single wholesale order id, which stays zero unless set.
 */
namespace Welmetro.Entities.Request
{
    public class RequestOrderWholesaleId
    {
        public int wholesaleOrderId { get; set; }
    }
}
