/*
 * Extends RequestSaveProduct with the creation and last modification times and users.
 */
using Welmetro.Entities.Request;

namespace Welmetro.Entities;

public class SaveProduct : RequestSaveProduct
{
    public DateTime CreationTime { get; set; }
    public DateTime LastModifierTime { get; set; }
    public int CreationUser { get; set; }
    public int LastModifierUser { get; set; }
}
