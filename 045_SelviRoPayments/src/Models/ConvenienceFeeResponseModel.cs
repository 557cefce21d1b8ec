/*
 * Carries a computed convenience fee and its fee setup ID, with validation and exception message
 * lists that start empty rather than null.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.Models
{
    public class ConvenienceFeeResponseModel
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();

        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        public decimal ConvenienceFee { get; set; }

        public int FeeSetupId { get; set; }
    }
}
