/*
 * Base for payment forms: it stores the payer, balances, fee and address data, and derives the
 * total and the currency-formatted display strings from them. The pay-assessment-balance checkbox
 * overrides the amount: it zeroes PaymentAmount and swaps the formatted amount and total for
 * localized texts.
 */
using SelviRo.Payments.Localization;
using SelviRo.Core.Utility;

namespace SelviRo.Payments.Models
{
    public abstract class PaymentModelBase : IPaymentModel
    {
        public bool SaveBillingAddress { get; set; }

        public bool IsBillingSameAsProperty { get; set; }

        public bool PayAssessmentBalanceCheckBoxChecked { get; set; }

        public bool PayCurrentBalanceCheckBoxChecked { get; set; }
        
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public double AccountBalance { get; set; }

        public double ConvenienceFee { get; set; }

        /// <summary>
        /// Reads PaymentAmount through its getter, so with the assessment checkbox set the total is
        /// just the fee; for a fee of 2.50 and an amount of 100 it is 102.50.
        /// </summary>
        public double TotalAmount => ConvenienceFee + PaymentAmount;

        private double _paymentAmount;

        public double PaymentAmount 
        {
            get
            {
                // The stored amount is kept, so clearing the checkbox brings the entered value
                // back.
                if (PayAssessmentBalanceCheckBoxChecked) return 0;
                return _paymentAmount;
            }
            set
            {
                _paymentAmount = value;
            }
        }
     
        /// <summary>
        /// Remaining Balance under Account Balance Information
        /// </summary>
        public string FormattedAccountBalance => AccountBalance.ToCurrency();

        public string FormattedConvenienceFee => ConvenienceFee.ToCurrency();

        /// <summary>
        /// Payment Amount under Amount to Pay Section
        /// </summary>
        public string FormattedPaymentAmount
        {
            get
            {
                if (PayAssessmentBalanceCheckBoxChecked) return PaymentStringResources.Payments_PayAssessmentPaymentTotalAmount;
                return PaymentAmount.ToCurrency();
            }
        }

        public string FormattedTotalAmount
        {
            get
            {
                // TotalAmount still holds the fee in this case, but the display shows the resource
                // text instead.
                if (PayAssessmentBalanceCheckBoxChecked) return PaymentStringResources.Payments_PayAssessmentFormattedTotalAmount;
                return TotalAmount.ToCurrency();
            }
        }

        public bool ShowAssementHelpOption { get; set; }

        public IBillingAddressModel BillingAddress { get; set; }

        public IPropertyAddressModel PropertyAddress { get; set; }
    }
}
