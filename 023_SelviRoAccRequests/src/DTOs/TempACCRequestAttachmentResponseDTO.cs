/*
 * Tells whether an attachment was saved; its message lists have no initializer and start as null.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
    public class TempACCRequestAttachmentResponseDTO : IResponseDTO
    {
        public bool IsSaved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
