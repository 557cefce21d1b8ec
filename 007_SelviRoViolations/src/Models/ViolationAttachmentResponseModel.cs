/*
 * Flat attachment record with a non-nullable size and the same computed size and date text as the
 * other attachment models, but without JSON name mapping.
 */
using System;
namespace SelviRo.Violations.Models
{
    public class ViolationAttachmentResponseModel
    {
        public string ImageLinkID { get; set; }
        public int RequestID { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string Filename { get; set; }
        public string DocType { get; set; }
        public int FileSize { get; set; }
        public string Filesizemeasure { get; set; }
        /// <summary>
        /// FileSize cannot be null here, so its default of 0 falls through every branch and yields
        /// an empty string; 1023 gives 1023 Bytes and 1024 gives 1 KB.
        /// </summary>
        public string FilesizeText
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
        /// MM/dd/yyyy text of CreatedDate, or empty when it is unset.
        /// </summary>
        public string DateToShow
        {
            get
            {
                if (CreatedDate.HasValue)
                    return CreatedDate.Value.ToString("MM/dd/yyyy");
                else
                    return string.Empty;
            }
        }
    }
}
