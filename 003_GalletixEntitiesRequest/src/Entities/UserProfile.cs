/*
 * Extends RequestUpdateUserProfile with the last modification time and user.
 */
using Welmetro.Entities.Request;

namespace Welmetro.Entities;

public class UserProfile : RequestUpdateUserProfile
{
    public DateTime LastModifierTime { get; set; }
    public int LastModifierUser { get; set; }
}
