/*
 * Adds a PackageId to the inherited UserID and RangeId.
 */
namespace Welmetro.Entities;

public class UserNetworkForPatronBonus : UserNetworkForRetirementBonus
{
    public int PackageId { get; set; }
}
