/*
 * Invoice attachment that is received as a Base64 string. It decodes to bytes on demand and
 * derives its file extension from the file name.
 */
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using System;

namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class InvoiceAttachmentModel: IAttachmentOriginal
    {
        public string Id { get; set; }
        public string AttachmentToBase64String { get; set; }
        public string FileType { get; set; }
        public string FileName { get; set; }

        public string FileExtension
        {
            get
            {
                // A null name gives a null extension without calling GetFileExtension.
                if (FileName == null)
                {
                    return null;
                }
                return CommonUtility.GetFileExtension(FileName);
            }
        }
        public byte[] Attachment
        {
            get
            {
                // Each read decodes again and returns a new array. A null string throws
                // ArgumentNullException, and malformed Base64 throws FormatException.
                return System.Convert.FromBase64String(AttachmentToBase64String);
            }
            // Values assigned here are discarded, so the bytes always come from
            // AttachmentToBase64String.
            set
            {
            }
        }
    }
}
