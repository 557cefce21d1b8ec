/*
 * Gathers the fields sent for a recurring credit card payment: amount and fee as strings, a token
 * ID, email, schedule day and frequency, up to four plan dates with their date IDs, a renew flag
 * and a payment ID.
 */
using System;

namespace SelviRo.Payments.Models
{
    /// <summary>
    /// Centralize CreditCardRecurringPaymentRequest Model for Payment Services Layer
    /// Whenever request parameter change just adjust here 
    /// </summary>
    public class CreditCardRecurringPaymentRequest
    {
        public string Amount { get; set; }

        public string Fee { get; set; }

        public string TokenID { get; set; }

        public string Email { get; set; }

        public string Day { get; set; }

        public string Frequency { get; set; }

        /// <summary>
        /// These dates are not nullable, so any left unset hold DateTime.MinValue.
        /// </summary>
        public DateTime PaymentPlanD1 { get; set; }

        public DateTime PaymentPlanD2 { get; set; }

        public DateTime PaymentPlanD3 { get; set; }

        public DateTime PaymentPlanD4 { get; set; }

        public bool IsRenewPlan { get; set; }

        public string PaymentID { get; set; }

        public string PaymentDate1ID { get; set; }

        public string PaymentDate2ID { get; set; }

        public string PaymentDate3ID { get; set; }

        public string PaymentDate4ID { get; set; }
    }
}
