/*
 * Reply carrying one photo's content as a string plus its file name; GalleryService builds a
 * PhotoDetail from these two fields alone.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Photos.DTOs
{
    public class WebPhotoAttachmentDetailResponseDTO : IResponseDTO
    {
        public string AttachmentToBase64String { get; set; }
        public string Filename { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
