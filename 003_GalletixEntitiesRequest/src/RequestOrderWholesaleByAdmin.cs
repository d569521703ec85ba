/*
 * Carries number and size integers, a store name, and start and end dates kept as unparsed
 * strings.
 */
namespace Welmetro.Entities.Request
{
    public class RequestOrderWholesaleByAdmin
    {
        public int number { get; set; }
        public int size { get; set; }
        public string storeName { get; set; }
        public string startDateString { get; set; }
        public string endDateString { get; set; }
    }
}
