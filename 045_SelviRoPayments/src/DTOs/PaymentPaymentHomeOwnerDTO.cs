using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    /// <summary>
    /// Tells whether this homeowner may pay online at all.
    /// </summary>
    public class PaymentPaymentHomeOwnerDTO
    {
        public PaymentPaymentHomeOwnerDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public bool PaymentAvailableForHomeOwner { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
