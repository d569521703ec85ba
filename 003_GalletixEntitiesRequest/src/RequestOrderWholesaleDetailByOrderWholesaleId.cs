/*
 * Carries number and size integers alongside a wholesale order id, the key that
 * RequestOrderWholesaleId holds.
 */
namespace Welmetro.Entities.Request
{
    public class RequestOrderWholesaleDetailByOrderWholesaleId
    {
        public int number { get; set; }
        public int size { get; set; }
        public int wholesaleOrderId { get; set; }
    }
}
