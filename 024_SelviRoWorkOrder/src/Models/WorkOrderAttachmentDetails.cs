/*
 * One downloaded work-order attachment, with the file content held as a Base64 string.
 */
using System;
using SelviRo.Core.Models;

namespace SelviRo.WorkOrder.Models
{
    public class WorkOrderAttachmentDetails : IAttachmentOriginal 
    {
        public string AttachmentToBase64String { get; set; }
        public DateTime? CreatedDate { get; set; }
        public long? FileSize { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        public byte[] Attachment
        {
            // Decodes on every read, so a null or malformed string throws here; assignments to the
            // setter are ignored.
            get => Convert.FromBase64String(AttachmentToBase64String);
            set { }
        }
    }
}
