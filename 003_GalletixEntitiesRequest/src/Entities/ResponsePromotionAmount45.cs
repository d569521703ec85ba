/*
 * Returns a status flag and a message; it is shaped like ResponseOrderWholesale but is a separate
 * type.
 */
namespace Welmetro.Entities;

public class ResponsePromotionAmount45
{
    public string Message { get; set; }
    public bool Status { get; set; }
}
