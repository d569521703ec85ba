/*
 * Adds no members, so the UserDetailForAdmin JSON that Make.SetMember fetches and posts back binds
 * here unchanged.
 */
using Welmetro.Entities;

namespace Welmetro.Entities.Request;

public class RequestUserDetailForAdmin : UserDetailForAdmin
{
}
