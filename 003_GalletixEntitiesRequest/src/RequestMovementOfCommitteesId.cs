/*
 * Carries one movement id, the key that RequestUpdateMovementOfCommitteesByAdmin also holds.
 */
namespace Welmetro.Entities.Request
{
    public class RequestMovementOfCommitteesId
    {
        public int movementOfCommitteesId { get; set; }
    }
}
