/*
 * Matches RequestSaveMovementOfCommitteesByAdmin field for field, with a store id in place of the
 * user id.
 */
namespace Welmetro.Entities.Request
{
    public class RequestSaveMovementOfCommitteesWholesaleByAdmin
    {
        public int storeId { get; set; }
        public int commissionPeriodId { get; set; }
        public string typeOfMovement { get; set; }
        public string concept { get; set; }
        public double amount { get; set; }
    }
}
