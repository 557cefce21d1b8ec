/*
 * Declares the asynchronous remote operations of the message center. These cover listing inbox and
 * outbox messages, reading one message, sending or replying, uploading an attachment, counting
 * messages, and fetching one attachment by property ID and image link ID.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.MessageCenter.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.MessageCenter.ServiceClients
{

	public interface IMessagesServiceClient
	{
		Task<IEnumerable<MessageDto>> GetInboxMessages();
		Task<IEnumerable<MessageDto>> GetOutboxMessages();
		Task<MessageResponseDto> GetMessage(MessageDetailsRequestDto message);
		Task<SendMessageResponseDto> SendMessage(SendMessageDto messageDto); 
		Task<SendMessageResponseDto> ReplyToMessage(SendMessageDto messageDto);
		Task<ServiceResponseDto> SendAttachment(SendMessageAttachmentDto attachmentDto);
		Task<MessagesCountResponseDTO> GetMessageCount();
		/// <summary>
		/// Both IDs are plain strings. MessageCenterService decrypts the property ID before calling
		/// this.
		/// </summary>
		Task<GetMessageAttachmentDetailResponseDTO> GetMessageAttachment(string propertyId, string imageLinkId);
	}
}
