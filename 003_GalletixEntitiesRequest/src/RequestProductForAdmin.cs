/*
 * Carries number and size integers with both a product id and a product name.
 */
namespace Welmetro.Entities.Request
{
    public class RequestProductForAdmin
    {
        public int number { get; set; }
        public int size { get; set; }
        public int productId { get; set; }
        public string productName { get; set; }
    }
}
