/*
 * Carries an existing file's id, description, name, type id and active flag, with a last-modifier
 * time and user that stay null unless set.
 */
using System;

namespace Welmetro.Entities.Request
{
    public class RequestUpdateInformationFiles
    {
        public int informationFilesId { get; set; }
        public string description { get; set; }
        public string fileName { get; set; }
        public int fileTypeId { get; set; }
        public bool active { get; set; }
        public DateTime? lastModifierTime { get; set; }
        public int? lastModifierUser { get; set; }
        /// <summary>
        /// System.Text.Json skips this field when reading and when writing, so it holds a value
        /// only when code sets it.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public string oldFileName { get; set; }
    }


}
