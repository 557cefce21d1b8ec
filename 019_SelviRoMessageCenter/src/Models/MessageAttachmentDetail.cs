/*
 * Defines the request for one message attachment's content, keyed by property id and image link id
 * as text. It also defines the response that returns the file's name, extension and Base64
 * content. The model holds the same three fields and exposes the content as bytes, converting to
 * and from the Base64 string.
 */
using System;
using System.Collections.Generic;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;

namespace SelviRo.MessageCenter.Models
{
    /// <summary>
    /// Asks for the content of one message attachment.
    /// </summary>
    public class GetMessageAttachmentDetailRequestDTO
    {
        public string NumPropertyID { get; set; }
        public string NumImageLinkID { get; set; }
    }

    public class GetMessageAttachmentDetailResponseDTO : IResponseDTO
    {
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        public string AttachmentToBase64String { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }

    public class GetMessageAttachmentDetailsModel : IAttachmentOriginal
    {
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        public string AttachmentToBase64String { get; set; }

        public byte[] Attachment
        {
            // Each read decodes the string again and returns a new array. A null string gives
            // null, and text that is not valid Base64 throws a FormatException.
            get => AttachmentToBase64String == null ? null : Convert.FromBase64String(AttachmentToBase64String);
            // The string is the only storage, so writing the bytes {1, 2, 3} stores "AQID", and
            // writing null clears it.
            set => AttachmentToBase64String = value == null ? null : Convert.ToBase64String(value);
        }
    }
}
