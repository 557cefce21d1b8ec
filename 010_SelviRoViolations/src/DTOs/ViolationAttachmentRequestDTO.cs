/*
 * Request body for uploading an attachment to a violation: ids, file metadata and Base64 content,
 * with the same date and file-size display helpers as the attachment details type.
 */
using SelviRo.Core.DTOs;
using System;

namespace SelviRo.Violations.DTOs
{
    public class ViolationAttachmentRequestDTO : IRequestDto
    {
        /// <summary>
        /// Unlike the other request types here, the constructor fills UserVerficationDTO with a new
        /// instance, so it is non-null unless replaced.
        /// </summary>
        public ViolationAttachmentRequestDTO()
        {
            UserVerficationDTO = new UserVerificationDTO();
        }
        public string ViolationID { get; set; }
        public string ImageLinkID { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string DateCreatedToShow
        {
            get
            {
                return CreatedDate.HasValue ? CreatedDate.Value.Date.ToString("MM/dd/yyyy") : string.Empty;
            }
        }
        public string FileName { get; set; }
        public string DocType { get; set; }
        public int? FileSize { get; set; }
        public string DataBaseName { get; set; }
        public string FileSizeconvert { get; set; }
        /// <summary>
        /// Uses the same 1024-step scaling as the details type, and the result is also written to
        /// FileSizeconvert. For example, 1,300,000 bytes gives 1,300,000/1,048,576 ≈ 1.2398, shown
        /// as "1.24 MB".
        /// </summary>
        public string FileSizeText
        {
            get
            {

                // FileSize is an int?, so this branch only sees sizes from 1 GB up to
                // int.MaxValue, about 2 GB; a null size fails every comparison.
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
        /// <summary>
        /// ViolationService.AddViolationAttachment fills this from the attachment model, along with
        /// ViolationID, FileName and FileSize.
        /// </summary>
        public string AttachmentToBase64String { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
	}
}
