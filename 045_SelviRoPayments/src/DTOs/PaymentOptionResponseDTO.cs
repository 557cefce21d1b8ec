/*
 * Response describing which payment methods are offered. It has separate availability flags and
 * URLs for one-time and recurring eCheck and credit card payments, messages for when payment is
 * not available, and Payabli switches for general and reservation use. Every flag defaults to
 * false and every string to null, so an option that is never set reads false.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class PaymentOptionResponseDTO : IResponseDTO
    {
        public PaymentOptionResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public bool OneTimePaymenteCheckAvailable { get; set; }
        public bool RecurringPaymenteCheckAvailable { get; set; }
        public bool OneTimePaymentCreditCardAvailable { get; set; }
        public bool RecurringPaymentCreditCardAvailable { get; set; }
        /// <summary>
        /// One message covers the one-time methods and RecurringNotAvailableMessage covers the
        /// recurring ones; there is no message per method.
        /// </summary>
        public string OneTimePaymentNotAvailableMessage { get; set; }
        public string RecurringNotAvailableMessage { get; set; }
        public string OneTimePaymenteCheckURL { get; set; }
        public string RecurringPaymenteCheckURL { get; set; }
        public string OneTimePaymentCreditCardURL { get; set; }
        public string RecurringPaymentCreditCardURL { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
        public bool IsPayabliEnabled { get; set; }
        public bool IsPayabliEnabledForReservation { get; set; }
    }
}
