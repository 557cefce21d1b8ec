/*
 * Describes one attachment as Json.NET reads and writes it. JsonProperty attributes map each C#
 * property to a JSON key that is often spelled differently.
 */
using System;
using Newtonsoft.Json;

namespace SelviRo.Core.DTOs
{

    public class AttachmentsDto
    {
        /// <summary>
        /// ImageID takes the JSON key numImageLinkID, while ImageLinkID below takes ImageLinkId, so
        /// the two are distinct keys.
        /// </summary>
        [JsonProperty("numImageLinkID")]
        public int ImageID { get; set; }
        [JsonProperty("propertyID")]
        public int PropertyID { get; set; }
        [JsonProperty("ImageLinkId")]
        public int ImageLinkID { get; set; }
        [JsonProperty("Created")]
        public Nullable<DateTime> Created { get; set; }
        [JsonProperty("txtFilename")]
        public string FileName { get; set; }
        [JsonProperty("txtDocType")]
        public string DocumentType { get; set; }
        [JsonProperty("numFileSize")]
        public int FileSize { get; set; }
        [JsonProperty("numCorrID")]
        public int CorrID { get; set; }
        [JsonProperty("numNoteID")]
        public int NoteID { get; set; }
        /// <summary>
        /// Typed as object, so the payload keeps whatever shape deserialization gives it.
        /// </summary>
        [JsonProperty("binAttachment")]
        public object Attachment { get; set; }
        [JsonProperty("FileSizeText")]
        public string FileSizeText { get; set; }
        /// <summary>
        /// With no access modifier this property is private, so outside code can't reach it.
        /// Json.NET still reads and writes it because of the attribute.
        /// </summary>
        [JsonProperty("DateCreatedToShow")]
        Nullable<DateTime> DisplayDate { get; set; }
    }
}
