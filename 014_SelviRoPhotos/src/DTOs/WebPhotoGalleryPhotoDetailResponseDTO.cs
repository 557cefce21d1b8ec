/*
 * Photo detail reply with the same content and file name fields as
 * WebPhotoAttachmentDetailResponseDTO plus a nullable FileSize, implementing IResponseDTO like the
 * other reply types.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Photos.DTOs
{
    public class WebPhotoGalleryPhotoDetailResponseDTO : IResponseDTO
    {
        public string AttachmentToBase64String { get; set; }
        public string Filename { get; set; }
        public long? FileSize { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
