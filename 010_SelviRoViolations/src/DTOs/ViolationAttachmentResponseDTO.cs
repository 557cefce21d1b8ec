/*
 * Attachment upload result: the inherited attachment model plus a Saved flag, which
 * ViolationService sets from whether both message lists are empty.
 */
using SelviRo.Violations.Models;
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Violations.DTOs
{
    public class ViolationAttachmentResponseDTO : ViolationAttachmentResponse, IResponseDTO
    {
        public bool Saved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
