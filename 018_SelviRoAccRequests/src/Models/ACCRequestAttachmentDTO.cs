using SelviRo.Core.DTOs;

namespace SelviRo.AccRequests.Models
{
    /// <summary>
    /// Get and Delete APIs request DTO
    /// </summary>
    public class ACCRequestAttachmentDTO : AccRequestAttachment, IRequestDto
    {
        /// <summary>
        /// Starts with an empty verification object so callers can fill in its fields without a
        /// null check.
        /// </summary>
        public ACCRequestAttachmentDTO()
        {
            UserVerficationDTO = new UserVerificationDTO();
        }

        /// <summary>
        /// Common properties for all request DTOs
        /// (AssociationID, ConstituentID etc...)
        /// </summary>
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
