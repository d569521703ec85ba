/*
 * Names purchase subtype 3 as Travel; the default value 0 matches no member.
 */
namespace Welmetro.Entities;

public enum SubTypePurchase
{
    Travel = 3
}
