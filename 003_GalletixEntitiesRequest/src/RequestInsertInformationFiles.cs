/*
 * Carries a description, file name, type id and active flag, plus a creation time and creation
 * user that stay null unless set.
 */
using System;

namespace Welmetro.Entities.Request
{
    public class RequestInsertInformationFiles
    {
        public string description { get; set; }
        public string fileName { get; set; }
        public int fileTypeId { get; set; }
        public bool active { get; set; }
        public DateTime? creationTime { get; set; }
        public int? creationUser { get; set; }
    }
}
