using System;

namespace SelviRo.MessageCenter.Models
{
    /// <summary>
    /// One row of the inbox or the sent list. numMsgStatusID 1 marks an unread message.
    /// </summary>
    public class MessageDto
    {
        public int MessageID { get; set; }
        public string To { get; set; }
        public string Sender { get; set; }
        public string Subject { get; set; }
        public DateTime Created { get; set; }
        public int numMsgStatusID { get; set; }
    }
}
