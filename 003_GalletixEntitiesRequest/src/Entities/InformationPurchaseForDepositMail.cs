/*
 * Gathers a purchase's buyer names, store, net amount, payment type, document, purchase type name,
 * receipt type and receipt, and creation time into one flat record.
 */
namespace Welmetro.Entities;

public class InformationPurchaseForDepositMail
{
    public string Names { get; set; }
    public string StoreName { get; set; }
    public double NetAmount { get; set; }
    public string TypePayment { get; set; }
    public string Document { get; set; }
    public string NameTypePurchase { get; set; }
    public string TypeDocumentReceipt { get; set; }
    public string Receipt { get; set; }
    public DateTime CreationTime { get; set; }
}
