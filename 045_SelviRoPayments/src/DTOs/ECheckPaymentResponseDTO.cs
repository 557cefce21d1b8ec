/*
 * Result of an eCheck payment: a Result string, a Saved flag that stays false unless set, and
 * message lists created empty.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class ECheckPaymentResponseDTO : IResponseDTO
    {
        public ECheckPaymentResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }

        public string Result { get; set; }
        /// <summary>
        /// False by default, so a response returned untouched reports nothing saved.
        /// </summary>
        public bool Saved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
