namespace Welmetro.Entities.Request;

public class RequestDetailPurchasesByPurchase
{
    public int number { get; set; }
    public int size { get; set; }
    public int purchaseId { get; set; }
}
