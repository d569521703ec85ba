/*
 * Carries only an old file name string, which stays null unless set.
 */
namespace Welmetro.Entities.Request
{
    public class RequestOldFileNameInformation
    {
        public string oldFileName { get; set; }
    }
}
