/*
 * Carries number and size integers, user and purchase ids, and nullable names, start date and end
 * date strings.
 */
namespace Welmetro.Entities.Request;

public partial class RequestPurchaseForAdmin
{
    public int number { get; set; }
    public int size { get; set; }

    public int userId { get; set; }

    public int purchaseId { get; set; }

    public string? names { get; set; }

    public string? startDateString { get; set; }

    public string? endDateString { get; set; }
}
