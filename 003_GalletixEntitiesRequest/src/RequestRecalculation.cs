/*
 * Carries a single network period id, which stays zero unless set.
 */
namespace Welmetro.Entities.Request
{
    public class RequestRecalculation
    {
        public int NetworkPeriodId { get; set; }
    }
}
