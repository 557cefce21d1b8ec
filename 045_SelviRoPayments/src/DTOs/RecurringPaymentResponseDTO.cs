/*
 * Outcome of saving a recurring payment: a Result string and a Saved flag that is false by
 * default.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class RecurringPaymentResponseDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        /// <summary>
        /// Replaces the lists built by the initializers with fresh empty ones.
        /// </summary>
        public RecurringPaymentResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public string Result { get; set; }
        public bool Saved { get; set; }
    }
}
