/*
 * Carries one attachment as Base64 text plus its metadata, and decodes the bytes on demand for the
 * attachment interface.
 */
using System;
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models
{
    public class BoardTaskAttachmentResponseModel : IAttachmentOriginal
    {
        public string AttachmentName { get; set; }

        public string AttachmentID { get; set; }

        public string AttachmentToBase64String { get; set; }

        public byte[] Attachment
        {
            // Decodes on every read, so Convert throws when the text is null or not valid Base64;
            // the setter discards writes.
            get => Convert.FromBase64String(AttachmentToBase64String);
            set { }
        }

        public DateTime? CreatedDate { get; set; }

        public long? FileSize { get; set; }

        public string FileName { get; set; }

        public string FileExtension { get; set; }
    }
}
