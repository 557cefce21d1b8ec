/*
 * Application-side message center service built over IMessagesServiceClient. Most methods pass
 * requests and responses through unchanged. GetMessageCount maps the count DTO to a model with
 * AutoMapper and returns an empty model when the client returns null, which it does when no web
 * login ID is set. GetMessageAttachment decrypts the incoming property ID, fetches the attachment,
 * maps it to a model, and derives the file extension from the file name when the mapped value is
 * empty.
 */
using AutoMapper;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.MessageCenter.Models;
using SelviRo.MessageCenter.ServiceClients;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.MessageCenter.Services
{
	public class MessageCenterService : ServiceBase, IMessageCenterService
	{
		readonly IEncryptionService _encryptionService;
		readonly IMapper _mapperService;
		readonly IMessagesServiceClient _serviceClient;
		public MessageCenterService(
			  IUserDataService userDataService,
			  IMapper mapperService,
			  IEncryptionService encryptionService,
			  IMessagesServiceClient serviceClient)
			  : base(userDataService)
		{
			_mapperService = mapperService;
			_encryptionService = encryptionService;
			_serviceClient = serviceClient;
		}

		public async Task<MessagesCountResponseModel> GetMessageCount()
		{

			var messageCount = await _serviceClient.GetMessageCount();

			// Returning an empty model here means callers never receive null from this method.
			if (messageCount == null)
			{
				return new MessagesCountResponseModel();
			}

			var response = _mapperService.Map<MessagesCountResponseModel>(messageCount);

			return response;
		}

		public async Task<GetMessageAttachmentDetailsModel> GetMessageAttachment(string numPropertyId, string numImageLinkId)
		{
			// The property ID arrives encrypted and is decrypted before being sent. The image link
			// ID is passed on unchanged.
			numPropertyId = _encryptionService.Decrypt(numPropertyId);
			var messageAttachment = await _serviceClient.GetMessageAttachment(numPropertyId, numImageLinkId);

			var result = _mapperService.Map<GetMessageAttachmentDetailsModel>(messageAttachment);
			// The extension from the service is kept when present. Only an empty or null value is
			// replaced by one derived from FileName through CommonUtility.
			if (string.IsNullOrEmpty(result.FileExtension))
			{
				result.FileExtension = CommonUtility.GetFileExtension(result.FileName);
			}
			return result;
		}

		public async Task<IEnumerable<MessageDto>> GetInboxMessages()
		{
			return await _serviceClient.GetInboxMessages();
		}

		public async Task<IEnumerable<MessageDto>> GetOutboxMessages()
		{
			return await _serviceClient.GetOutboxMessages();
		}

		public async Task<MessageResponseDto> GetMessage(MessageDetailsRequestDto messageDto)
		{
			return await _serviceClient.GetMessage(messageDto);
		}

		public async Task<SendMessageResponseDto> ReplyToMessage(SendMessageDto messageDto)
		{
			return await _serviceClient.ReplyToMessage(messageDto);
		}

		public async Task<SendMessageResponseDto> SendMessage(SendMessageDto messageDto)
		{
			return await _serviceClient.SendMessage(messageDto);
		}

		public async Task<ServiceResponseDto> SendAttachment(SendMessageAttachmentDto attachmentDto)
		{
			return await _serviceClient.SendAttachment(attachmentDto);
		}
	}
}
