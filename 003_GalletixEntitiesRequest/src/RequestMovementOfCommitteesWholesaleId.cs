/*
 * Carries one wholesale movement id, also the key of
 * RequestUpdateMovementOfCommitteesWholesaleByAdmin.
 */
namespace Welmetro.Entities.Request
{
    public class RequestMovementOfCommitteesWholesaleId
    {
        public int movementOfCommitteesWholesaleId { get; set; }
    }
}
