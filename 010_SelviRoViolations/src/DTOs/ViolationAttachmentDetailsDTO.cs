/*
 * Holds one attachment's metadata and Base64 content and formats them for display. The creation
 * date is shown as a date only, and the file size is scaled to bytes, KB, MB or GB in 1024-based
 * steps.
 */
using System;

namespace SelviRo.Violations.DTOs
{
    public class ViolationAttachmentDetailsDTO
    {
        public string ImageLinkID { get; set; }
        public string RequestID { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string FileName { get; set; }
        public string DocType { get; set; }
        public int? FileSize { get; set; }
        public string AttachmentToBase64String { get; set; }
        public string DataBaseName { get; set; }
        public string FileSizeconvert { get; set; }
        /// <summary>
        /// Empty when CreatedDate is null; otherwise the date part as month/day/year, where '/'
        /// takes the current culture's date separator.
        /// </summary>
        public string DateCreatedToShow
        {
            get
            {
                return CreatedDate.HasValue ? CreatedDate.Value.Date.ToString("MM/dd/yyyy") : string.Empty;
            }
        }

        /// <summary>
        /// Picks the largest unit the size reaches, stores the text in FileSizeconvert and returns
        /// it. For example, 1536 gives 1536/1024.0 = 1.5, shown as "1.5 KB", and 2048 shows as "2
        /// KB" because ## drops zero decimals.
        /// </summary>
        public string FileSizeText
        {
            get
            {

                if (FileSize >= 1073741824)
                {
                    FileSizeconvert = string.Format("{0:##.##}", FileSize / 1073741824.0) + " GB";
                }
                else
                {
                    if (FileSize >= 1048576)
                    {
                        FileSizeconvert = string.Format("{0:##.##}", FileSize / 1048576.0) + " MB";
                    }
                    else
                    {
                        if (FileSize >= 1024)
                        {
                            FileSizeconvert = string.Format("{0:##.##}", FileSize / 1024.0) + " KB";
                        }
                        else
                        {
                            // A null, zero or negative size sets nothing, so the getter returns
                            // FileSizeconvert as it already was.
                            if (FileSize > 0 && FileSize < 1024)
                            {
                                FileSizeconvert = FileSize.ToString() + " Bytes";
                            }
                        }
                    }
                }
                return FileSizeconvert;
            }
        }
    }
}
