/*
 * Carries number and size integers with a store name string.
 */
namespace Welmetro.Entities.Request
{
    public class RequestStoreInventoryForAdmin
    {
        public int number { get; set; }
        public int size { get; set; }
        public string storeName { get; set; }
    }

}
