/*
 * Describes one movement for a user: movement type, concept, receipt and file name, amount, status
 * and observation text, the related purchase id, and creation and modification audit fields.
 */
namespace Welmetro.Entities;

public class SaveMovementOfCommitteesForUser
{
    public int UserId { get; set; }
    public string TypeOfMovement { get; set; }
    public string Concept { get; set; }
    public string Receipt { get; set; }
    public string FileName { get; set; }
    public double Amount { get; set; }
    public string Status { get; set; }
    public string Observation { get; set; }
    public DateTime CreationTime { get; set; }
    public DateTime LastModifierTime { get; set; }
    public int CreationUser { get; set; }
    public int LastModifierUser { get; set; }
    public int PurchaseId { get; set; }
}
