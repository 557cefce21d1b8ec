/*
 * Outcome of saving changes to an existing recurring payment. It holds only a Saved flag, false by
 * default, and message lists that start empty on each new instance.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class RecurringPaymentSaveExistingResponseDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        /// <summary>
        /// Runs after the initializers, so the lists it assigns are the ones a new instance keeps.
        /// </summary>
        public RecurringPaymentSaveExistingResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public bool Saved { get; set; }
    }

}
