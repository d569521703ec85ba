/*
 * Carries number and size integers with a user id, a network period id and a names string.
 */
namespace Welmetro.Entities.Request
{
    public class RequestUserNetworkForAdmin
    {
        public int number { get; set; }
        public int size { get; set; }
        public int userId { get; set; }
        public int networkPeriodId { get; set; }

        public string names { get; set; }
    }
}
