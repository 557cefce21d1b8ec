/*
 * Names one attachment of one request by two string IDs; with no constructor, UserVerficationDTO
 * stays null until assigned.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestAttachmentDetailRequestDTO : IRequestDto
    {
        public string ACCRequestID { get; set; }
        public string ACCAttachmentID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
