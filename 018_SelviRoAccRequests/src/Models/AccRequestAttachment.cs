/*
 * Extends AttachmentBase with ACC fields and changes how JSON names and display text map onto the
 * shared attachment members.
 */
using Newtonsoft.Json;
using SelviRo.Core.Models;
using Xamarin.Essentials;

namespace SelviRo.AccRequests.Models
{
    public class AccRequestAttachment : AttachmentBase
    {
        public string DocType { get; set; }

        public string DataBaseName { get; set; }

        public string FileSizeconvert { get; set; }

        /// <summary>
        /// The inherited Id is read from and written to the JSON key "ImageLinkID".
        /// </summary>
        [JsonProperty("ImageLinkID")]
        public override string Id { get; set; }

        /// <summary>
        /// Sent in JSON as "DateCreatedToShow"; it is empty when CreatedDate is null and otherwise
        /// formatted as MM/dd/yyyy.
        /// </summary>
        [JsonProperty("DateCreatedToShow")]
        public override string CreatedDateText => this.CreatedDate.HasValue ? this.CreatedDate.Value.ToString("MM/dd/yyyy") : string.Empty;

        public override string FileSizeText
        {
            get
            {

                // The largest unit that fits is chosen, with up to two decimals, e.g. 1536 →
                // 1536/1024.0 = 1.5 → "1.5 KB". At zero or below no branch matches, so the
                // FileSizeconvert value already stored is returned unchanged.
                if (this.FileSize >= 1024 * 1024 * 1024)
                    FileSizeconvert = string.Format("{0:##.##}", FileSize / (1024 * 1024 * 1024.0)) + " GB";
                else if (this.FileSize >= 1024 * 1024)
                    FileSizeconvert = string.Format("{0:##.##}", FileSize / (1024 * 1024.0)) + " MB";
                else if (this.FileSize >= 1024)
                    FileSizeconvert = string.Format("{0:##.##}", FileSize / 1024.0) + " KB";
                else if (this.FileSize > 0 && this.FileSize < 1024)
                    FileSizeconvert = FileSize.ToString() + " Bytes";

                return FileSizeconvert;
            }
        }
    }
}
