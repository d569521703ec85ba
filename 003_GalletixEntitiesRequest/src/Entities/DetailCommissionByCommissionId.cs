/*
 * Extends the commission update request with the user's id, names and period name, so one object
 * carries both the update fields and display data.
 */
using Welmetro.Entities.Request;

namespace Welmetro.Entities;

public class DetailCommissionByCommissionId : RequestUpdateCommissionByCommissionId
{
    public int UserId { get; set; }
    public string Names { get; set; }
    public string LastName { get; set; }
    public string PeriodName { get; set; }
}
