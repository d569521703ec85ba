/*
 * Pairs a payment type id with its name.
 */
namespace Welmetro.Entities;

public class TypePayment
{
    public int TypePaymentId { get; set; }
    public string Name { get; set; }
}
