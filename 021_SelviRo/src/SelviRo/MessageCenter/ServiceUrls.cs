/*
 * Relative endpoint paths of the message center service, each one the target of a Post in
 * MessagesServiceClient. Every path starts with /MessageCenterService/ and ends with a slash.
 */
namespace SelviRo.MessageCenter
{
	public static class ServiceUrls
	{
		public static string GetMessageCenterInboxMails = "/MessageCenterService/GetAllInboxRequest/";
		public static string GetMessageCenterOutboxMails = "/MessageCenterService/GetAllOutBoxRequest/";
		public static string GetMessageDetailsById = "/MessageCenterService/GetMessageByID/";
		public static string GetMessageAttachmentById = "/MessageCenterService/GetMessageAttachmentById/";
		public static string SendReplyForMessage = "/MessageCenterService/SendReplyMessage/";
		public static string SendNewMessage = "/MessageCenterService/SendNewMessage/";
		/// <summary>
		/// Used by SendAttachment.
		/// </summary>
		public static string AddMailAttachments = "/MessageCenterService/SendMessageAttachments/";
		public static string Getmessagecount = "/MessageCenterService/GetMessageCount/";
	}
}
