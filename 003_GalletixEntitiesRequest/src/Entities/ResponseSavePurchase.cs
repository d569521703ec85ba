/*
 * Returns the outcome of saving a purchase as a status flag and a message.
 */
namespace Welmetro.Entities;

public class ResponseSavePurchase
{
    public string Message { get; set; }
    public bool Status { get; set; }
}
