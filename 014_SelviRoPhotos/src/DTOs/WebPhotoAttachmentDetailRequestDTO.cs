/*
 * Request body naming one photo by gallery ID and photo ID for GalleryServiceClient.GetPhotoByID.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Photos.DTOs
{
    public class WebPhotoAttachmentDetailRequestDTO : IRequestDto
    {
        public string GalleryID { get; set; }
        public string PhotoID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
