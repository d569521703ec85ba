/*
 * Adds a PackageId to the Percentage and RangeId inherited from DictionaryForRetirementBonus.
 */
namespace Welmetro.Entities;

public class DictionaryForPatronBonus : DictionaryForRetirementBonus
{
    public int PackageId { get; set; }
}
