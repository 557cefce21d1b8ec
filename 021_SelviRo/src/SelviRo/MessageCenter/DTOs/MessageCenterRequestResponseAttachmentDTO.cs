/*
 * Response for an attachment request, carrying the attachment's image link ID and message ID along
 * with the usual validation and exception message lists.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.MessageCenter.DTOs
{
    public class MessageCenterRequestResponseAttachmentDTO : IResponseDTO
	{
		public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
		public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
		/// <summary>
		/// The lists are created both by the property initializers and here, so neither is null
		/// after construction.
		/// </summary>
		public MessageCenterRequestResponseAttachmentDTO()
        {
			ValidationMessages = new List<ValidationMessage>();
			ExceptionMessages = new List<ExceptionMessage>();
		}
		public string ImageLinkID { get; set; }
		public string MessageID { get; set; }
	}
}
