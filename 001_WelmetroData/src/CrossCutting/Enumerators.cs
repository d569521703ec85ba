/*
 * Defines two int-backed enums whose members start at 1, so default(T), which is 0, names no
 * member of either.
 */
namespace Welmetro.CrossCutting.Enumerators
{
    public enum TypeMessagePromotionYapa
    {
        NotQualifyToPurchaseProduct = 1,
        PromotionNotActive = 2,
        NoAdmittedByPackage = 3
    }

    public enum TypeApplicationLog
    {
        Information = 1,
        Error = 2
    }
}
