/*
 * Reply to the gallery-photos request; GalleryService maps each LstWebPhotoDTO entry to a Photo
 * and does not read either message list.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Photos.DTOs
{
    public class GalleryPhotosResponseDTO : IResponseDTO
    {
        public List<WebPhotoDTO> LstWebPhotoDTO { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
