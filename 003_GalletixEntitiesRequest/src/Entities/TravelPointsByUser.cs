/*
 * Gives a user's points, minimum points and progress for a named travel period.
 */
namespace Welmetro.Entities;

public class TravelPointsByUser
{
    public int UserId { get; set; }
    public string PeriodName { get; set; }
    public double Points { get; set; }
    public double MinimumPoints { get; set; }
    public double Progress { get; set; }
}
