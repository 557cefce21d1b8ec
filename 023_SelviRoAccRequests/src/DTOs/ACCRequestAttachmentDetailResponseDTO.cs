/*
 * Reply carrying one attachment as a Base64 string, with its file name, an optional size, and the
 * validation and exception message lists.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestAttachmentDetailResponseDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        /// <summary>
        /// The lists are assigned both by their initializers and here, so a new instance starts
        /// with two empty lists.
        /// </summary>
        public ACCRequestAttachmentDetailResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }

        public string AttachmentToBase64String { get; set; }
        public string Filename { get; set; }
        public long? FileSize { get; set; }
    }
}
