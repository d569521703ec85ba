namespace Welmetro.Entities.Request;

public class RequestOrderWholesaleByStore
{
    public int number { get; set; }
    public int size { get; set; }
    public int storeId { get; set; }
}
