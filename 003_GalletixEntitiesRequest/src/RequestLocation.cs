/*
 * Carries a single location id, which stays zero unless set.
 */
namespace Welmetro.Entities.Request
{
    public class RequestLocation
    {
        public int LocationId { get; set; }
    }
}
