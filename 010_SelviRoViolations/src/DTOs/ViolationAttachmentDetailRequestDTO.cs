/*
 * Request body naming a violation and one of its attachments, plus user verification data for the
 * service.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Violations.DTOs
{
    public class ViolationAttachmentDetailRequestDTO : IRequestDto
    {
        public string ViolationID { get; set; }
        public string ViolationAttachmentID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
	}
}
