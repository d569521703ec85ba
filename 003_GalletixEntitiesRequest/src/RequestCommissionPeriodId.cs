/*
 * Wraps a single commission period id.
 */
namespace Welmetro.Entities.Request;

public class RequestCommissionPeriodId
{
    public int CommissionPeriodId { get; set; }
}
