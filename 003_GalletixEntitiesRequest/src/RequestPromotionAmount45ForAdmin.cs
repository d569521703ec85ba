/*
 * Carries only number and size integers, with no other fields.
 */
namespace Welmetro.Entities.Request
{
    public class RequestPromotionAmount45ForAdmin
    {
        public int number { get; set; }
        public int size { get; set; }
    }

}
