/*
 * Message handed between payment steps, the same type ISubmitFunctionMessage takes and returns. It
 * carries type and frequency, flags choosing a RevoPay or Payabli route with Payabli token, entry
 * point, sandbox flag, component URL, customer and reference ids, billing and property addresses,
 * payer name, amounts with formatted text, and the balance choices.
 */
using SelviRo.Payments.Models;
using SelviRo.Payments.ViewModels.Enums;

namespace SelviRo.Payments.ViewModels.Core.Messages
{
    public interface IPaymentMessage
    {
        PaymentType Type { get; }

        /// <summary>
        /// The Enums qualifier keeps this from binding to Models.PaymentFrequency, which the using
        /// directive also brings in.
        /// </summary>
        Enums.PaymentFrequency Frequency { get; }

        bool IsRevoPayment { get; set; }

        bool IsRevoPaymentForECheck { get; set; }

        #region Payabli

        bool IsPayabli { get; set; }

        string PayabliToken { get; set; }

        string PayabliEntryPoint { get; set; }

        bool UsePayabliSandbox { get; set; }

        string PayabliComponentURL { get; set; }

        string CustomerId { get; set; }

        string ReferenceId { get; set; }

        #endregion
        string PaymentURL { get; }

        bool IsBillingSameAsProperty { get; set; }

        bool SaveBillingAddress { get; set; }

        IBillingAddressModel BillingAddress { get; set; }

        IPropertyAddressModel PropertyAddress { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }

        double AccountBalance { get; }

        double ConvenienceFee { get; set; }

        int FeeSetupId { get; set; }

        double PaymentAmount { get; set; }

        double TotalAmount { get; }

        /// <summary>
        /// Decimal and settable, next to the read-only double TotalAmount; this contract does not
        /// tie the two together.
        /// </summary>
        decimal TotalPaymentAmount { get; set; }

        string FormattedAccountBalance { get; }

        string FormattedConvenienceFee { get; set; }

        string FormattedPaymentAmount { get; }

        string FormattedTotalAmount { get; }

        bool PayAssessmentBalance { get; set; }

        bool PayCurrentBalance { get; set; }
    }
}
