/*
 * Request body naming the gallery whose photos GalleryServiceClient asks the service to list.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Photos.DTOs
{
    public class GalleryPhotosRequestDTO : IRequestDto
    {
        public string GalleryID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
