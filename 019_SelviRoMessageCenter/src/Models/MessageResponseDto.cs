using System;
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.MessageCenter.Models
{
    /// <summary>
    /// The answer of the inbox and sent lists (MessageCenterListDTO) and of one message opened by
    /// id (the other members).
    /// </summary>
    public class MessageResponseDto : IResponseDTO
    {
        public List<MessageDto> MessageCenterListDTO { get; set; } = new List<MessageDto>();
        public int MessageID { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string Sender { get; set; }
        public string To { get; set; }
        public DateTime Created { get; set; }
        public List<AttachmentsDto> Attachments { get; set; } = new List<AttachmentsDto>();
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
