/*
 * Request to attach a file to a temporary request, with the file content as a Base64 string.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.AccRequests.DTOs
{
    public class TempACCRequestAttachmentDTO : IRequestDto
    {
        public int TempACCRequestID { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Nullable, so an unknown size can be sent.
        /// </summary>
        public int? FileSize { get; set; }
        public string AttachmentToBase64String { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
