/*
 * Carries number and size integers together with a user id, a commission period id, and a movement
 * type given as text.
 */
namespace Welmetro.Entities.Request
{
    public class RequestMovementOfCommittees
    {
        public int number { get; set; }
        public int size { get; set; }
        public int userId { get; set; }
        public int commissionPeriodId { get; set; }
        public string typeOfMovement { get; set; }
    }
}
