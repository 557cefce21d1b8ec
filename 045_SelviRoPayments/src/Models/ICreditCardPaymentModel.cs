/*
 * Joins the shared payment and recurring schedule contracts with card fields: number, CVV, expiry,
 * tokens, fee and fee setup id, a payload dictionary, payment URL, stored method id and subledger
 * splits.
 */
using System.Collections.Generic;

namespace SelviRo.Payments.Models
{
    public interface ICreditCardPaymentModel : IPaymentModel, IRecurringPaymentModel
    {
        /// <summary>
        /// Credit card number.
        /// </summary>
        string CardNumber { get; set; }
        string VELBERELToken { get; set; }
        string ConfirmationNumber { get; set; }
        string CVV { get; set; }

        /// <summary>
        /// Expiry Date of the Credit Card
        /// </summary>
        string ExpirationMMYY { get; set; }

        double Fee { get; set; }

        int FeeSetupId { get; set; }

        /// <summary>
        /// Values are typed as object, so readers must cast each entry to the type they expect.
        /// </summary>
        IDictionary<string, object> Payload { get; set; }

        string PaymentURL { get; set; }

        string Token { get; set; }

        List<SubledgerPayment> SubledgerPayments { get; set; }

        string StoredMethodId { get; set; }

        bool IsPayabli { get; set; }

        bool IsAiCustomer { get; set; }
    }
}
