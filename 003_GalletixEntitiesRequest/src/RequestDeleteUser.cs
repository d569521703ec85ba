/*
 * Carries a single integer user id, which stays zero unless set.
 */
namespace Welmetro.Entities.Request
{
    public class RequestDeleteUser
    {
        public int userId { get; set; }

    }
}
