/*
 * Response returning one recurring payment's editable details. RecurringPaymentEditDTO is null
 * until filled, while the message lists are empty on every new instance.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class RecurringPaymentDetailResponseDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        /// <summary>
        /// Runs after the initializers, so its lists replace the ones they built.
        /// </summary>
        public RecurringPaymentDetailResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public RecurringPaymentEditDTO RecurringPaymentEditDTO { get; set; }
    }
}
