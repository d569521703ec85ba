/*
 * Carries a single product id, which stays zero unless set.
 */
namespace Welmetro.Entities.Request
{
    public class RequestGetProductForEdit
    {
        public int productId { get; set; }
    }
}
