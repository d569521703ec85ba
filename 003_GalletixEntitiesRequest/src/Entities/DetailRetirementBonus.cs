/*
 * Holds one double for each of ten levels as separate properties, so code that picks a level by
 * number must map it to Level1 through Level10 by hand.
 */
namespace Welmetro.Entities;

public class DetailRetirementBonus
{
    public double Level1 { get; set; }
    public double Level2 { get; set; }
    public double Level3 { get; set; }
    public double Level4 { get; set; }
    public double Level5 { get; set; }
    public double Level6 { get; set; }
    public double Level7 { get; set; }
    public double Level8 { get; set; }
    public double Level9 { get; set; }
    public double Level10 { get; set; }
}
