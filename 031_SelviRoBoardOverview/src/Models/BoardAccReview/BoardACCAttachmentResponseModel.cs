/*
 * Carries an attachment returned as a Base64 string along with its size, date, name and extension.
 */
using System;
using SelviRo.Core.Models;
using SelviRo.Core.Services;

namespace SelviRo.BoardOverview.Models.BoardAccReview
{
    public class BoardACCAttachmentResponseModel : IAttachmentOriginal
    {
        public int? FileSize { get; set; }
        public string AttachmentToBase64String { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }

        public byte[] Attachment
        {
            // Decodes on every read; a null or malformed string throws from
            // Convert.FromBase64String.
            get => Convert.FromBase64String(AttachmentToBase64String);
            set { }
        }
    }
}
