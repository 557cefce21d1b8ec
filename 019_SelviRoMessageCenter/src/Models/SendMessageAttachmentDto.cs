using Newtonsoft.Json;
using SelviRo.MessageCenter.DTOs;

namespace SelviRo.MessageCenter.Models
{
    /// <summary>
    /// An attachment of a message being sent, in the shape of the message center's attachment
    /// DTO; NoteID is its numNoteID and the size text is the one shown while composing.
    /// </summary>
    public class SendMessageAttachmentDto : MessageCenterAttachment
    {
        [JsonIgnore]
        public int NoteID
        {
            get => numNoteID;
            set => numNoteID = value;
        }

        public new string FileSizeText { get; set; }
    }
}
