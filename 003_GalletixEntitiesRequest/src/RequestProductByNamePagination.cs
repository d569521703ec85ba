/*
 * Gives a page number and size together with a product name text.
 */
namespace Welmetro.Entities.Request;

public class RequestProductByNamePagination
{
    public int number { get; set; }
    public int size { get; set; }
    public string name { get; set; }
}
