/*
 * Carries one product id, quantity and name; RequestSaveProduct and RequestUpdateProduct each hold
 * a list of these.
 */
namespace Welmetro.Entities.Request
{
    public class ProductPackageBySaveProduct
    {
        public int productId { get; set; }
        public int quantity { get; set; }
        public string productName { get; set; }

    }
}
