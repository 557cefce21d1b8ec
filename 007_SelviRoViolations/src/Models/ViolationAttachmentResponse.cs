/*
 * Describes one attachment returned for a violation and implements IAttachment. Newtonsoft
 * attributes map JSON names such as Filename and ImageLinkID onto FileName and Id. Size and date
 * display text are computed on each read rather than stored.
 */
using System;
using SelviRo.Core.Models;
using Newtonsoft.Json;

namespace SelviRo.Violations.Models
{
    public class ViolationAttachmentResponse : IAttachment
    {
        public int RequestID { get; set; }
        public string DocType { get; set; }
        public string Filesizemeasure { get; set; }
        public DateTime? CreatedDate { get; set; }
        [JsonProperty("Filename")]
        public string FileName { get; set; }
        public int? FileSize { get; set; }
        /// <summary>
        /// Uses 1024-based thresholds for GB, MB and KB; e.g. 3145728 gives 3 MB and 1023 gives
        /// 1023 Bytes. A null, zero or negative size gives an empty string.
        /// </summary>
        [JsonProperty("FilesizeText")]
        public string FileSizeText
        {
            get
            {
                 if (this.FileSize >= 1073741824)
                {
                    return $"{(double)this.FileSize / 1073741824:##.##}" + " GB";
                }
                else if (this.FileSize >= 1048576)
                {
                    return $"{(double)this.FileSize / 1048576:##.##}" + " MB";
                }
                else if (this.FileSize >= 1024)
                {
                    return $"{(double)this.FileSize / 1024:##.##}" + " KB";
                }
                else if (this.FileSize > 0 && this.FileSize < 1024)
                {
                    return this.FileSize.ToString() + " Bytes";
                }
                return "";
            }
        }
        /// <summary>
        /// Serialized under the name DateToShow; month/day/year text, or empty when CreatedDate has
        /// no value.
        /// </summary>
        [JsonProperty("DateToShow")]
        public string CreatedDateText
        {
            get
            {
                if (CreatedDate.HasValue)
                    return CreatedDate.Value.ToString("MM/dd/yyyy");
                else
                    return string.Empty;
            }
            
        }
        public string AttachmentToBase64String { get; set; }
        [JsonProperty("ImageLinkID")]
        public string Id { get; set; }
        public string FileExtension { get; set; }
    }
}
