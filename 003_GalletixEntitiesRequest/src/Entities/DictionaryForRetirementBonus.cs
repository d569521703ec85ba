/*
 * Pairs a percentage value with a range id; DictionaryForPatronBonus extends it with a package id.
 */
namespace Welmetro.Entities;

public class DictionaryForRetirementBonus
{
    public double Percentage { get; set; }
    public int RangeId { get; set; }
}
