/*
 * Result object for a recurring payment setup, giving a result string, a saved flag, and
 * validation and exception message lists.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class CCRecurringPaymentResponseDTO : IResponseDTO
    {
        /// <summary>
        /// The lists start empty so callers can add to them at once without null checks.
        /// </summary>
        public CCRecurringPaymentResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public string Result { get; set; }
        public bool Saved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
