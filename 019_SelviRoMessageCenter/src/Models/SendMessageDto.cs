namespace SelviRo.MessageCenter.Models
{
    /// <summary>
    /// A new message or a reply; OriginalMessageId names the message replied to.
    /// </summary>
    public class SendMessageDto
    {
        public string Subject { get; set; }
        public string Message { get; set; }
        public int NoteID { get; set; }
        public string OriginalMessageId { get; set; }
    }
}
