/*
 * Extends RequestUser with an account status and creation and modification audit fields.
 */
using Welmetro.Entities.Request;

namespace Welmetro.Entities;

public class User : RequestUser
{
    public string AccountStatus { get; set; }
    public DateTime CreationTime { get; set; }
    public DateTime LastModifierTime { get; set; }
    public int CreationUser { get; set; }
    public int LastModifierUser { get; set; }
}
