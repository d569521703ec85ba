/*
 * Carries one integer user id, unlike RequestLogin, whose UserId is a string.
 */
namespace Welmetro.Entities.Request
{
    public class RequestGetUserProfile
    {
        public int UserId { get; set; }
    }
}
