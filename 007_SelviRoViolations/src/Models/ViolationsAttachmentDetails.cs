/*
 * Attachment content with metadata, implementing IAttachmentOriginal. Attachment decodes
 * AttachmentToBase64String on every read and ignores assignments, so that string is where the
 * bytes are kept.
 */
using System;
using SelviRo.Core.Models;

namespace SelviRo.Violations.Models
{
    public class ViolationsAttachmentDetails : IAttachmentOriginal
    {       
        public string AttachmentToBase64String { get; set; }
        public DateTime? CreatedDate { get; set; }
        public long? FileSize { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        public byte[] Attachment { get => Convert.FromBase64String(AttachmentToBase64String); set { } }
    }
}
