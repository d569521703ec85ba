/*
 * Wraps a single commission id.
 */
namespace Welmetro.Entities.Request;

public class RequestCommissionId
{
    public int CommissionId { get; set; }
}
