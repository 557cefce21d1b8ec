using System.Collections.Generic;

namespace SelviRo.Payments.Models
{
    /// <summary>
    /// Card payment data; the members marked new hide same-named base members, so which value is
    /// read depends on the static type used.
    /// </summary>
    public class CreditCardPaymentModel : PaymentModelBase, ICreditCardPaymentModel
    {
        /// <summary>
        /// Credit Card Number
        /// </summary>
        public string CardNumber { get; set; }

        /// <summary>
        /// Credit Card Expiration
        /// </summary>
        public string ExpirationMMYY { get; set; }

        /// <summary>
        /// Card Verfication Value (CVV)
        /// </summary>
        public string CVV { get; set; }

        /// <summary>
        /// Payment card token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Token received after performing one time payment.
        /// This token will be used in on recurring payments calls. 
        /// </summary>
        public string VELBERELToken { get; set; }

        /// <summary>
        /// Credit Card Convenience fee
        /// </summary>
        public double Fee { get; set; }

        /// <summary>
        /// Fee Setup ID
        /// </summary>
        public int FeeSetupId { get; set; }

        /// <summary>
        /// Confirmation number
        /// </summary>
        public string ConfirmationNumber { get; set; }

        /// <summary>
        /// Payment Url End point
        /// </summary>
        public string PaymentURL { get; set; }

        /// <summary>
        /// Universal Payload
        /// </summary>
        public IDictionary<string, object> Payload { get; set; }

        /// <summary>
        /// Recurring Payment Payload
        /// </summary>
        public new string Frequency { get; set; }

        /// <summary>
        /// Recurring Payment Payload
        /// </summary>
        public new System.DateTime PaymentPlanD1 { get; set; }

        /// <summary>
        /// Recurring Payment Payload
        /// </summary>
        public new System.DateTime PaymentPlanD2 { get; set; }

        /// <summary>
        /// Recurring Payment Payload
        /// </summary>
        public new System.DateTime PaymentPlanD3 { get; set; }

        /// <summary>
        /// Recurring Payment Payload
        /// </summary>
        public new System.DateTime PaymentPlanD4 { get; set; }

        /// <summary>
        /// To renew yearly plan or not. 
        /// </summary>
        public new bool IsRenewPlan { get; set; }

        /// <summary>
        /// Day of Month user selects to run automatic payment 
        /// </summary>
        public new string Day { get; set; }

        /// <summary>
        /// Credit Card
        /// </summary>
        public new string PaymentType { get; set; }

        /// <summary>
        /// Hides the base member; reading through PaymentModelBase or an interface reaches the
        /// other storage.
        /// </summary>
        public new string PaymentDate1ID { get; set; }

        public new string PaymentDate2ID { get; set; }

        public new string PaymentDate3ID { get; set; }

        public new string PaymentDate4ID { get; set; }

        /// <summary>
        /// SubledgerPayments
        /// </summary>
        public List<SubledgerPayment> SubledgerPayments { get; set; }

        /// <summary>
        /// StoredMethodId is only used during recurring payment
        /// </summary>
        public string StoredMethodId { get; set; }

        /// <summary>
        /// IsPayabli
        /// </summary>
        public bool IsPayabli { get; set; }

        /// <summary>
        /// Kept beside IsPayabli as a separate flag; the two are not tied together here.
        /// </summary>
        public bool IsAiCustomer { get; set; }
    }
}
