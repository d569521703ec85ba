/*
 * Returns the outcome of a wholesale order operation as a status flag and a message.
 */
namespace Welmetro.Entities;

public class ResponseOrderWholesale
{
    public string Message { get; set; }
    public bool Status { get; set; }
}
