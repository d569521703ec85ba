/*
 * Gives a page number and size together with a product name.
 */
namespace Welmetro.Entities.Request;

public class RequestProductWholesalePagination
{
    public int number { get; set; }
    public int size { get; set; }
    public string productName { get; set; }
}
