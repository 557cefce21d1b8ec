/*
 * Declares the message center operations a caller can await: a message count, inbox and outbox
 * listings, one message fetched from a details request, sending, replying, uploading an attachment
 * and looking one up by two string ids. Two synchronous overloads reduce a send response or a
 * general service response to a success flag.
 */
using SelviRo.Config;
using SelviRo.Core.DTOs;
using SelviRo.Core.Extensions;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.MessageCenter.Models;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;


namespace SelviRo.MessageCenter.Services
{
    public interface IMessageCenterService
    {
        Task<MessagesCountResponseModel> GetMessageCount();
        Task<System.Collections.Generic.IEnumerable<MessageDto>> GetInboxMessages();
        Task<System.Collections.Generic.IEnumerable<MessageDto>> GetOutboxMessages();
        Task<MessageResponseDto> GetMessage(MessageDetailsRequestDto messageDto);
        Task<SendMessageResponseDto> SendMessage(SendMessageDto messageDto);
        Task<SendMessageResponseDto> ReplyToMessage(SendMessageDto messageDto);
        Task<ServiceResponseDto> SendAttachment(SendMessageAttachmentDto attachmentDto);
        /// <summary>
        /// Overloaded by response type, so results from SendMessage, ReplyToMessage and
        /// SendAttachment can each be checked the same way.
        /// </summary>
        bool GetIfRequestWasSuccessful(SendMessageResponseDto sendMessageResponseDto);
        bool GetIfRequestWasSuccessful(ServiceResponseDto serviceResponseDto);
        Task<GetMessageAttachmentDetailsModel> GetMessageAttachment(string numPropertyId, string numImageLinkId);
    }
}
