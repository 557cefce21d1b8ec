/*
 * Save result that carries only validation and exception messages, with both lists starting empty.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
    public class MiscPaymentSaveResponseDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
