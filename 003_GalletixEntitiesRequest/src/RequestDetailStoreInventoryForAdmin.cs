/*
 * Carries number and size integers together with a store id and a product name.
 */
namespace Welmetro.Entities.Request
{
    public class RequestDetailStoreInventoryForAdmin
    {
        public int number { get; set; }
        public int size { get; set; }
        public int storeId { get; set; }
        public string productName { get; set; }
    }
}
