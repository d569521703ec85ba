/*
 * Carries number and size integers plus a single purchase id.
 */
namespace Welmetro.Entities.Request
{
    public class RequestEditPurchaseAndDetail
    {
        public int number { get; set; }
        public int size { get; set; }
        public int purchaseId { get; set; }
    }
}
