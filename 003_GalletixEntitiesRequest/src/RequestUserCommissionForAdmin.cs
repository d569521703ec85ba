/*
 * Carries number and size integers with a user id, a commission period id and a names string.
 */
namespace Welmetro.Entities.Request
{
    public class RequestUserCommissionForAdmin
    {
        public int number { get; set; }
        public int size { get; set; }
        public int userId { get; set; }
        public int commissionPeriodId { get; set; }
        public string names { get; set; }
    }
}
