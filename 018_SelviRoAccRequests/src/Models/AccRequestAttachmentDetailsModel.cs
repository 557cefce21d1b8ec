/*
 * Carries one attachment as a Base64 string along with its metadata, and exposes the raw bytes
 * through IAttachmentOriginal.
 */
using Newtonsoft.Json;
using SelviRo.Core.Models;
using System;

namespace SelviRo.AccRequests.Models
{
    public class AccRequestAttachmentDetailsModel : IAttachmentOriginal
    {
        public string AttachmentToBase64String { get; set; }

        public DateTime? CreatedDate { get; set; }

        public long? FileSize { get; set; }

        public string FileName { get; set; }

        public string FileExtension { get; set; }

        public byte[] Attachment
        {
            get
            {
                // The string is decoded again on every read. A null or malformed string makes
                // Convert.FromBase64String throw.
                return System.Convert.FromBase64String(AttachmentToBase64String);
            }

            // Values assigned here are thrown away; the bytes always come from
            // AttachmentToBase64String.
            set
            {
                // Just to override the warning CA1044
            }
        }
    }
}
