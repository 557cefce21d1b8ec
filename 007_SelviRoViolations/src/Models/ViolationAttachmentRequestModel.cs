/*
 * Carries one attachment to be sent for a violation: identifiers, file metadata, the file content
 * as Base64 text and a UserVerification. The UserVerification is created in the constructor, so it
 * is non-null right after construction. Two computed properties turn the date and the byte count
 * into display text.
 */
using System;
using SelviRo.Core.Models;

namespace SelviRo.Violations.Models
{
    public class ViolationAttachmentRequestModel
    {
        public string ViolationID { get; set; }
        public string ImageLinkID { get; set; }
        public DateTime? CreatedDate { get; set; }
        /// <summary>
        /// Empty when there is no date; otherwise month/day/year, with '/' replaced by the current
        /// culture's date separator.
        /// </summary>
        public string DateCreatedToShow
        {
            get
            {
                if (CreatedDate.HasValue)
                    return CreatedDate.Value.ToString("MM/dd/yyyy");
                else
                    return string.Empty;
            }

        }
        public string FileName { get; set; }
        public string DocType { get; set; }
        public int? FileSize { get; set; }
        public string DataBaseName { get; set; }
        public string FileSizeconvert { get; set; }
        /// <summary>
        /// Picks the largest 1024-based unit the size reaches and stores the text in
        /// FileSizeconvert; e.g. 1536 gives 1.5 KB and 2048 gives 2 KB. When FileSize is null, zero
        /// or negative, no branch runs and whatever FileSizeconvert already holds is returned.
        /// </summary>
        public string FileSizeText
        {
            get
            {
                 if (this.FileSize >= 1073741824)
                {
                    FileSizeconvert = $"{(double)this.FileSize / 1073741824:##.##}" + " GB";
                }
                else if (this.FileSize >= 1048576)
                {
                    FileSizeconvert = $"{(double)this.FileSize / 1048576:##.##}" + " MB";
                }
                else if (this.FileSize >= 1024)
                {
                    FileSizeconvert = $"{(double)this.FileSize / 1024:##.##}" + " KB";
                }
                else if (this.FileSize > 0 && this.FileSize < 1024)
                {
                    FileSizeconvert =  this.FileSize.ToString() + " Bytes";
                }
                return FileSizeconvert;
            }
        }
        public string AttachmentToBase64String { get; set; }
        public UserVerification UserVerfication { get; set; }
        public ViolationAttachmentRequestModel()
        {
            UserVerfication = new UserVerification();
        }
    }
}
