/*
 * Response carrying one attachment's content as a Base64 string, with its file name and size, plus
 * validation and exception message lists.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Violations.DTOs
{
    public class ViolationAttachmentDetailResponseDTO : IResponseDTO
    {
        /// <summary>
        /// Starts both message lists empty rather than null, so callers can add to or count them
        /// without a null check.
        /// </summary>
        public ViolationAttachmentDetailResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }

        public string AttachmentToBase64String { get; set; }
        public string Filename { get; set; }
        public long? FileSize { get; set; }

        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
	}
}
