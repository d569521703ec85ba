namespace Welmetro.Entities;

public enum SubTypePurchase
{
    Affiliation = 1,
    Repurchase = 2,
    Travel = 3
}
