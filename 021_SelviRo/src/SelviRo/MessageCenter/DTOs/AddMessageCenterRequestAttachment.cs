/*
 * Holds a message attachment's metadata and base64 content, and derives two display strings from
 * the creation date and the file size. The request subclass adds a user verification object. Its
 * constructor always creates that object, so callers can fill in its fields without checking for
 * null.
 */
using SelviRo.Core.DTOs;
using System;

namespace SelviRo.MessageCenter.DTOs
{
    public class AddMessageCenterRequestAttachment : MessageCenterAttachment
    {
        public UserVerificationDTO UserVerficationDTO { get; set; }
        public AddMessageCenterRequestAttachment()
        {
            UserVerficationDTO = new UserVerificationDTO();
        }
    }

    public class MessageCenterAttachment
    {

        public String ImageLinkID { get; set; }
        public string MessageID { get; set; }
        public int numNoteID { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string FileName { get; set; }
        public string DocType { get; set; }
        public int? FileSize { get; set; }
        public string AttachmentToBase64String { get; set; }
        public string DataBaseName { get; set; }

        public string DateCreatedToShow
        {
            get
            {
                // When there is no date the result is an empty string. Otherwise month and day are
                // zero-padded to two digits, and "/" is replaced by the current culture's date
                // separator.
                if (CreatedDate.HasValue)
                {
                    return CreatedDate.Value.ToString("MM/dd/yyyy");
                }

                return string.Empty;
            }
        }

        public string FileSizeText
        {
            get
            {
                // FileSize is printed as stored, with no unit conversion. For example, 120 becomes
                // "120 KB", and a null size gives " KB".
                return String.Format("{0} {1}", FileSize, "KB");
            }
        }
    }
}
