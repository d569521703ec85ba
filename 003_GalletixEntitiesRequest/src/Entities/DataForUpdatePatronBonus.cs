/*
 * Adds a period, a user and a patron bonus amount to the seven inherited level values.
 */
namespace Welmetro.Entities;

public class DataForUpdatePatronBonus : DetailPatronBonus
{
    public int CommissionPeriodId { get; set; }
    public int UserId { get; set; }
    public double PatronBonus { get; set; }
}
