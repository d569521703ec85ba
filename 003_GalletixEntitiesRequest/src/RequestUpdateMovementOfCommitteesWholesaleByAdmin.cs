/*
 * Matches RequestUpdateMovementOfCommitteesByAdmin, with a wholesale movement id and a store id in
 * place of the movement and user ids. The commission period id is likewise nullable.
 */
namespace Welmetro.Entities.Request
{
    public class RequestUpdateMovementOfCommitteesWholesaleByAdmin
    {
        public int movementOfCommitteesWholesaleId { get; set; }
        public int? commissionPeriodId { get; set; }
        public int storeId { get; set; }
        public string status { get; set; }
        public string concept { get; set; }
        public string fileName { get; set; }
        public string observation { get; set; }
        public double amount { get; set; }
    }
}
