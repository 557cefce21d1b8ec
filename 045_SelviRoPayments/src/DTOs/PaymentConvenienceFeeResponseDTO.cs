/*
 * Carries only a convenience fee, 0 by default, with message lists the constructor creates empty.
 * Unlike ConvenienceFeeResponseDTO it has no FeeSetupId, and like it, it does not implement
 * IResponseDTO.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class PaymentConvenienceFeeResponseDTO
    {
        public PaymentConvenienceFeeResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }

        public decimal ConvenienceFee { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
