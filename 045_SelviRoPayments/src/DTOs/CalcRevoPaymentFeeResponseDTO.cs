/*
 * Returns a calculated fee as a decimal, with the fee setup ID used and any messages.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class CalcRevoPaymentFeeResponseDTO : IResponseDTO
    {
        public CalcRevoPaymentFeeResponseDTO()
        {
            // The property initializers already create empty lists, and these lines replace them
            // with new empty lists, so both lists still start empty.
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public string Result { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        /// <summary>
        /// Both default to zero when no calculation fills them in.
        /// </summary>
        public decimal Fee { get; set; }
        public int FeeSetupId { get; set; }
    }
}
