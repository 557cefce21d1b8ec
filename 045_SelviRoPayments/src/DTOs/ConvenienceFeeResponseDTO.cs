/*
 * Carries a computed convenience fee, the id of the fee setup it came from, and message lists; the
 * constructor creates both lists empty.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class ConvenienceFeeResponseDTO
    {
        public ConvenienceFeeResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }

        public decimal ConvenienceFee { get; set; }
        /// <summary>
        /// An int, so it reads 0 when no setup id is assigned.
        /// </summary>
        public int FeeSetupId { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
