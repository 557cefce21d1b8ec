/*
 * Attachment entry keyed by image ID and work order ID, with content as Base64 text.
 */
using System;

namespace SelviRo.WorkOrder.Models
{
    public class WorkOrderAttachmentRequest
    {
        public string WorkOrderImageID { get; set; }
        public int? FileSize { get; set; }
        /// <summary>
        /// Appends " KB" to the raw number as given, e.g. 12 gives "12 KB"; a null size gives "
        /// KB".
        /// </summary>
        public string FileSizeText => $"{FileSize} KB";
        public DateTime? CreatedDate { get; set; }
        public string FileName { get; set; }
        public string AttachmentToBase64String { get; set; }
        public string WorkOrderID { get; set; }
        public string DocType { get; set; }
    }
}
