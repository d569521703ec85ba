/*
 * Carries one information file id, the same key that RequestUpdateInformationFiles holds.
 */
namespace Welmetro.Entities.Request
{
    public class RequestInformationFilesId
    {
        public int informationFilesId { get; set; }
    }
}
