/*
 * Carries a single patron name string, which stays null unless set.
 */
namespace Welmetro.Entities.Request
{
    public class RequestGetDropDownPatron
    {
        public string NamePatron { get; set; }
    }
}
