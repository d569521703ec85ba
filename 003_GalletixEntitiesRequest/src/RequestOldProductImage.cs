/*
 * Carries only an old image name, which RequestUpdateProduct also holds as oldImageName.
 */
namespace Welmetro.Entities.Request
{
    public class RequestOldProductImage
    {
        public string oldImageName { get; set; }
    }
}
