namespace Welmetro.Entities;

/// <summary>
/// Records a user under a patron for a network period, with creation and modification audit fields.
/// </summary>
public class UserNetwork
{
    public int UserId { get; set; }
    public int PatronId { get; set; }
    public int NetworkPeriodId { get; set; }
    public DateTime CreationTime { get; set; }
    public DateTime LastModifierTime { get; set; }
    public int CreationUser { get; set; }
    public int LastModifierUser { get; set; }
}
