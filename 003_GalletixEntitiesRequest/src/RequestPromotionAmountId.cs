/*
 * Carries one promotion id, which RequestEditablePromotionAmount45 holds as a nullable value.
 */
namespace Welmetro.Entities.Request
{
    public class RequestPromotionAmountId
    {
        public int promotionAmountId { get; set; }
    }
}
