/*
 * Matches RequestMovementOfCommittees field for field, except that a store id takes the place of
 * the user id.
 */
namespace Welmetro.Entities.Request
{
    public class RequestMovementOfCommitteesWholesaleForAdmin
    {
        public int number { get; set; }
        public int size { get; set; }
        public int storeId { get; set; }
        public int commissionPeriodId { get; set; }
        public string typeOfMovement { get; set; }
    }
}
