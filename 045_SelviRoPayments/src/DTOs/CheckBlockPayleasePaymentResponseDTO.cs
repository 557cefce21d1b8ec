/*
 * Answers a block check with a single flag plus validation and exception messages.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class CheckBlockPayleasePaymentResponseDTO : IResponseDTO
    {
        public CheckBlockPayleasePaymentResponseDTO()
        {
            // The constructor replaces the lists made by the initializers with new empty ones, so
            // both still start empty.
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        /// <summary>
        /// Defaults to false, which is what callers see if nothing sets it.
        /// </summary>
        public bool IsBlockPayleasePayment { get; set; }
    }
}
