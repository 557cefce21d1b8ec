/*
 * Delete outcome. Deleted stays false unless set, so a response returned untouched reports no
 * deletion. The message lists start empty.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class RecurringPaymentDeleteResponseDTO : IResponseDTO
    {
        public RecurringPaymentDeleteResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public bool Deleted { get; set; }

        public List<ValidationMessage> ValidationMessages { get; set; }

        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
