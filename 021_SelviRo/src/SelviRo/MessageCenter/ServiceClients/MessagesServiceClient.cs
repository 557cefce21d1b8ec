/*
 * Implements the message center calls on top of ServiceClientBase. Each method posts to a path
 * from ServiceUrls, sending either no body or the given DTO, and returns the deserialized response
 * type. GetMessageCount first checks that a web login ID is present and skips the request
 * otherwise. The inbox and outbox calls unwrap only the message list from the response.
 * GetMessageAttachment packs its two ID strings into a request DTO.
 */
using System;
using System.Collections.Generic;
using SelviRo.MessageCenter.Models;
using SelviRo.MessageCenter.ServiceClients;
using SelviRo.Core.ServiceClients;
using System.Threading.Tasks;
using SelviRo.Core.Models;
using SelviRo.Core.DTOs;

namespace SelviRo.MessageCenter.ServiceClients
{
    public class MessagesServiceClient : ServiceClientBase, IMessagesServiceClient
    {
		public async Task<MessagesCountResponseDTO> GetMessageCount()
		{
			// A missing verification object or a blank web login ID both return null without a
			// network call. MessageCenterService turns that null into an empty count model.
			if (string.IsNullOrWhiteSpace(GetEncryptedUserVerification()?.WebLoginID))
			{
				return default;
			}

			return await Post<MessagesCountResponseDTO>(ServiceUrls.Getmessagecount,true);
		}

		public async Task<IEnumerable<MessageDto>> GetInboxMessages()
        {
            var response = await Post<MessageResponseDto>(ServiceUrls.GetMessageCenterInboxMails, true);
			// Only MessageCenterListDTO is returned, and the rest of the response is dropped.
			return response.MessageCenterListDTO;
        }

		public async Task<IEnumerable<MessageDto>> GetOutboxMessages()
		{
			var response = await Post<MessageResponseDto>(ServiceUrls.GetMessageCenterOutboxMails, true);
			return response.MessageCenterListDTO;
		}

		public async Task<MessageResponseDto> GetMessage(MessageDetailsRequestDto message)
		{
			return await Post<MessageResponseDto>(ServiceUrls.GetMessageDetailsById, message,true);
		}

		public async Task<SendMessageResponseDto> ReplyToMessage(SendMessageDto messageDto)
		{
			return await Post<SendMessageResponseDto>(ServiceUrls.SendReplyForMessage, messageDto, true);
		}

		public async Task<SendMessageResponseDto> SendMessage(SendMessageDto messageDto)
		{
			return await Post<SendMessageResponseDto>(ServiceUrls.SendNewMessage, messageDto, true);
		}

		public async Task<ServiceResponseDto> SendAttachment(SendMessageAttachmentDto attachmentDto)
		{
			return await Post<ServiceResponseDto>(ServiceUrls.AddMailAttachments, attachmentDto, true);
		}

		public async Task<GetMessageAttachmentDetailResponseDTO> GetMessageAttachment(string propertyId, string imageLinkId)
		{
			return await Post<GetMessageAttachmentDetailResponseDTO>(ServiceUrls.GetMessageAttachmentById, new GetMessageAttachmentDetailRequestDTO() { NumPropertyID = propertyId, NumImageLinkID = imageLinkId }, true);
		}
	}
}
