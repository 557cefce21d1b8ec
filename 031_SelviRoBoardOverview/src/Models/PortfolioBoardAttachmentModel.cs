/*
 * Carries one message attachment with its identifiers, name and size, holding the content both as
 * raw bytes and as Base64 text.
 */
namespace SelviRo.BoardOverview.Models
{
    public class PortfolioBoardAttachmentModel
    {
        public string PortfolioBoardTaskMsgId { get; set; }
        public string AttachmentId { get; set; }
        public string FileName { get; set; }
        public byte[] file { get; set; }
        public int FileSize { get; set; }
        public string AttachmentToBase64String { get; set; }
    }
}
