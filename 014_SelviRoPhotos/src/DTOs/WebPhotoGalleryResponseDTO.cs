/*
 * Reply listing gallery folders; GalleryService maps each WebPhotoGalleryDTO entry to a
 * PhotoGallery and yields an empty list when this list is null.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Photos.DTOs
{
    public class WebPhotoGalleryResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
        public List<WebPhotoGalleryDTO> WebPhotoGalleryDTO { get; set; }
    }
}
