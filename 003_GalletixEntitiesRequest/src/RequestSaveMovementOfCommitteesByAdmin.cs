/*
 * Carries a user id, a commission period id, a movement type text, a concept text and a double
 * amount.
 */
namespace Welmetro.Entities.Request
{
    public class RequestSaveMovementOfCommitteesByAdmin
    {
        public int userId { get; set; }
        public int commissionPeriodId { get; set; }
        public string typeOfMovement { get; set; }
        public string concept { get; set; }
        public double amount { get; set; }
    }
}
