/*
 * Gallery request carrying gallery and photo IDs; unlike the other request types here it does not
 * implement IRequestDto.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Photos.DTOs
{
    public class WebPhotoGalleryRequestDTO
    {
        public UserVerificationDTO UserVerficationDTO { get; set; }
        public string GalleryID { get; set; }
        public string PhotoID { get; set; }
    }
}
