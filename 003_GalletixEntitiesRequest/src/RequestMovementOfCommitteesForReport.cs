/*
 * Carries a report type, a user id and a commission period id, all integers, without number and
 * size.
 */
namespace Welmetro.Entities.Request
{
    public class RequestMovementOfCommitteesForReport
    {
        public int typeReport { get; set; }
        public int userId { get; set; }
        public int commissionPeriodId { get; set; }
    }
}
