/*
 * Carries only a product name string, which stays null unless set.
 */
namespace Welmetro.Entities.Request
{
    public class RequestProductAutocomplete
    {
        public string productName { get; set; }
    }
}
