/*
 * Carries the store id read by GetIndexInformationWholesale and GetInformationWholesaleProfile.
 */
namespace Welmetro.Entities.Request;

public class RequestStoreId
{
    public int storeId { get; set; }
}
