/*
 * Holds one note on an ACC request as INote: its date text, body and type.
 */
using SelviRo.Core.Models;
using Newtonsoft.Json;

namespace SelviRo.AccRequests.Models
{
    public class AccRequestResponseNote : INote
    {
        /// <summary>
        /// Read from the JSON key "Date"; it stays a string and is never parsed.
        /// </summary>
        [JsonProperty("Date")]
        public string NoteDate { get ; set ; }

        public string Note { get; set; }

        public string NoteType { get; set; }
    }
}
