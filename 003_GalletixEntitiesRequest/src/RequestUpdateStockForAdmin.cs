/*
 * Carries a free-stock flag, increase and decrease counts, and a store inventory id.
 */
namespace Welmetro.Entities.Request
{
    public class RequestUpdateStockForAdmin
    {
        public bool freeStock { get; set; }
        public int increase { get; set; }
        public int decrease { get; set; }
        public int storeInventoryId { get; set; }
    }
}
