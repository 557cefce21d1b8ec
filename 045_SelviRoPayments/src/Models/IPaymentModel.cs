/*
 * Defines common payment state: payer name, balance, fee and amount, their formatted text, the two
 * balance checkbox choices, and the billing and property addresses.
 */
namespace SelviRo.Payments.Models
{
    public interface IPaymentModel
    {
        string FirstName { get; set; }

        string LastName { get; set; }

        double AccountBalance { get; set; }

        double ConvenienceFee { get; set; }

        /// <summary>
        /// TotalAmount is read-only, unlike ConvenienceFee and PaymentAmount, so callers cannot
        /// assign it.
        /// </summary>
        double TotalAmount { get; }

        double PaymentAmount { get; set; }

        string FormattedAccountBalance { get; }

        string FormattedConvenienceFee { get; }

        string FormattedPaymentAmount { get; }

        string FormattedTotalAmount { get; }

        bool IsBillingSameAsProperty { get; }

        bool PayAssessmentBalanceCheckBoxChecked { get; set; }

        bool PayCurrentBalanceCheckBoxChecked { get; set; }

        IBillingAddressModel BillingAddress { get; }

        bool ShowAssementHelpOption { get; set; }

        IPropertyAddressModel PropertyAddress { get; }
    }
}
