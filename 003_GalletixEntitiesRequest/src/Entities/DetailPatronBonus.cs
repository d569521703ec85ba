/*
 * Holds seven patron bonus amounts, Level1 through Level7, each a double. No total is kept
 * alongside them.
 */
namespace Welmetro.Entities;

public class DetailPatronBonus
{
    public double Level1 { get; set; }
    public double Level2 { get; set; }
    public double Level3 { get; set; }
    public double Level4 { get; set; }
    public double Level5 { get; set; }
    public double Level6 { get; set; }
    public double Level7 { get; set; }
}
