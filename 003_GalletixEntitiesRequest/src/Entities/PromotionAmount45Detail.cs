/*
 * Reuses all RequestEditablePromotionAmount45 members unchanged under a separate type name.
 */
using Welmetro.Entities.Request;

namespace Welmetro.Entities;

public class PromotionAmount45Detail : RequestEditablePromotionAmount45
{
}
