/*
 * Carries a movement id, a user id, an optional commission period id, and status, concept, file
 * name and observation texts, plus a double amount.
 */
namespace Welmetro.Entities.Request
{
    public class RequestUpdateMovementOfCommitteesByAdmin
    {
        public int movementOfCommitteesId { get; set; }
        public int userId { get; set; }
        /// <summary>
        /// Nullable, so an unset period stays null rather than zero.
        /// </summary>
        public int? commissionPeriodId { get; set; }
        public string status { get; set; }
        public string concept { get; set; }
        public string fileName { get; set; }
        public string observation { get; set; }
        public double amount { get; set; }
    }
}
