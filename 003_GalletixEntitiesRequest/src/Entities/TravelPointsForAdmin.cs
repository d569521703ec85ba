/*
 * Lists a user's travel points and progress for a period, together with the user's names.
 */
namespace Welmetro.Entities;

public class TravelPointsForAdmin
{
    public int UserId { get; set; }
    public string Names { get; set; }
    public string LastName { get; set; }
    public double Points { get; set; }
    public double Progress { get; set; }
    public string PeriodName { get; set; }
}
