/*
 * Fetches one attachment of a work order: the request names both ids as strings, and the response
 * returns the file content as a base64 string with its name, an optional creation date and a size.
 */
using SelviRo.Core.DTOs;
using System;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class WorkOrderAttachmentDetailRequestDTO : IRequestDto
    {
        public string WorkOrderID { get; set; }
        public string WorkOrderAttachmentID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }

    public class WorkOrderAttachmentDetailResponseDTO : IResponseDTO
    {
        public WorkOrderAttachmentDetailResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public string AttachmentToBase64String { get; set; }
        public string Filename { get; set; }
        public DateTime? CreatedDate { get; set; }
        /// <summary>
        /// Nullable, so a missing size stays null rather than reading as zero.
        /// </summary>
        public long? FileSize { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
