/*
 * Gives a page number and a page size.
 */
namespace Welmetro.Entities.Request;

public class RequestProductPagination
{
    public int number { get; set; }
    public int size { get; set; }
}
