/*
 * Holds the same user, purchase, names and date string fields as RequestPurchaseForAdmin, without
 * number and size.
 */
namespace Welmetro.Entities.Request
{
    public class RequestPurchaseForReport
    {
        public int userId { get; set; }

        public int purchaseId { get; set; }

        public string names { get; set; }

        public string startDateString { get; set; }

        public string endDateString { get; set; }
    }

}
