/*
 * Body for GetCommissionByUser: a user and a commission period.
 */
namespace Welmetro.Entities.Request;

public class RequestUserCommissionByUser
{
    public int UserId { get; set; }
    public int CommissionPeriodId { get; set; }
}
