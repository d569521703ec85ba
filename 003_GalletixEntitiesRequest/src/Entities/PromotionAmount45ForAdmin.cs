/*
 * Reuses all PromotionAmount45 members unchanged under a separate type name.
 */
namespace Welmetro.Entities;

public class PromotionAmount45ForAdmin : PromotionAmount45
{
}
