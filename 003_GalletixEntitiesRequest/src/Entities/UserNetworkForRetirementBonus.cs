/*
 * Pairs a user with a range; the property is spelled UserID, not UserId as in the other types.
 */
namespace Welmetro.Entities;

public class UserNetworkForRetirementBonus
{
    public int UserID { get; set; }
    public int RangeId { get; set; }
}
