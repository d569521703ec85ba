/*
 * Carries a user id and a password, both held as strings.
 */
namespace Welmetro.Entities.Request
{
    public class RequestLogin
    {
        public string UserId { get; set; }
        public string Password { get; set; }
    }
}
