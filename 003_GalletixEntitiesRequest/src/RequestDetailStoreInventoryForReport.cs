/*
 * Carries only a store id, without the number and size fields of
 * RequestDetailStoreInventoryForAdmin.
 */
namespace Welmetro.Entities.Request
{
    public class RequestDetailStoreInventoryForReport
    {
        public int storeId { get; set; }
    }
}
