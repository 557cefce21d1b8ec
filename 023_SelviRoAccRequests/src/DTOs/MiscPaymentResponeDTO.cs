/*
 * Carries the list of available misc fees along with validation and exception messages.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
    public class MiscPaymentResponeDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        /// <summary>
        /// No initializer, so it is null until the service fills it.
        /// </summary>
        public List<MiscPaymentDTO> ListMiscPayment { get; set; }

    }
}
