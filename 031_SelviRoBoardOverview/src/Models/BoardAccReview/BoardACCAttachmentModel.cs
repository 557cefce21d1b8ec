/*
 * Describes one attachment row for a review request: link and request identifiers, document type,
 * name, size, creation date and raw bytes, plus text forms of the date and size for display.
 */
using System;
using SelviRo.Core.Models;
using SelviRo.Core.Services;

namespace SelviRo.BoardOverview.Models.BoardAccReview
{
    public class BoardACCAttachmentModel : IAttachmentOriginal
    {
        public string ImageLinkID { get; set; }
        public string RequestID { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string CreatedDateText
        {
            get
            {
                return DateCreatedToShow;
            }
        }
        public string DateCreatedToShow
        {
            get
            {
                // A missing date yields an empty string instead of a formatted value.
                return CreatedDate.HasValue ? CreatedDate.Value.ToString("MM/dd/yyyy") : string.Empty;
            }
        }
        public string DocType { get; set; }
        public int? FileSize { get; set; }
        public string FileSizeText
        {
            get
            {
                // Picks the largest unit the size reaches, dividing as double: 1536 gives
                // 1536/1024 = 1.5, shown as "1.5 KB"; 1073741824 shows "1 GB". Null, zero or
                // negative sizes match no branch and give an empty string.
                return FileSize >= 1073741824 ? string.Format("{0:##.##} GB", FileSize / 1073741824d) :
                            FileSize >= 1048576 ? string.Format("{0:##.##} MB", FileSize / 1048576d) :
                            FileSize >= 1024 ? string.Format("{0:##.##} KB", FileSize / 1024d) :
                            FileSize > 0 && FileSize < 1024 ? string.Format("{0} Bytes", FileSize) : string.Empty;
            }
        }
        public string FileName { get; set; }
        public string FileExtension { get; }
        public string DataBaseName { get; set; }
        public byte[] Attachment { get; set; }
    }
}
