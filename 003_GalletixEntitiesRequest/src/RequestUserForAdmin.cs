/*
 * Carries number and size integers with a user id, document and names texts, and start and end
 * dates as strings.
 */
namespace Welmetro.Entities.Request
{
    public class RequestUserForAdmin
    {
        public int number { get; set; }
        public int size { get; set; }
        public int userId { get; set; }
        public string document { get; set; }
        public string names { get; set; }
        public string startDateString { get; set; }
        public string endDateString { get; set; }
    }


}
