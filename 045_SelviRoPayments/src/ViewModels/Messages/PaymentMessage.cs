/*
 * Base message for the credit-card and eCheck payment types, holding payer, address, processor and
 * confirmation data and deriving the amounts shown to the user. The payment amount, the total and
 * their formatted strings are computed on each read from stored values and from the
 * PayAssessmentBalance and PayCurrentBalance flags, which in turn depend on Type and Frequency, so
 * these properties can be set in any order with the same result.
 */
using SelviRo.Core.Utility;
using SelviRo.Payments.Localization;
using SelviRo.Payments.Models;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Enums;

namespace SelviRo.Payments.ViewModels.Messages
{
    public class PaymentMessage : IPaymentMessage
    {
        private bool _payAssessmentBalance;
        private bool _payCurrentBalance;

        private double _paymentAmount;
        private bool _saveBillingAddress;

        public string ConfirmationAccountLastFour { get; set; }

        public string ConfirmationNumber { get; set; }

        public virtual PaymentType Type { get; set; }

        public virtual PaymentFrequency Frequency { get; set; }

        public bool IsRevoPayment { get; set; }

        public bool IsRevoPaymentForECheck { get; set; }

        public bool IsPayabli { get; set; }

        public string PayabliToken { get; set; }

        public string PayabliEntryPoint { get; set; }

        public bool UsePayabliSandbox { get; set; }

        public string PayabliComponentURL { get; set; }

        public string CustomerId { get; set; }

        public string ReferenceId { get; set; }

        public string PaymentURL { get; set; }

        public bool IsBillingSameAsProperty { get; set; }

        /// <summary>
        /// Reads false whenever billing matches the property address, but the stored choice is kept
        /// and returns if IsBillingSameAsProperty is later cleared.
        /// </summary>
        public bool SaveBillingAddress
        {
            get { return !IsBillingSameAsProperty && _saveBillingAddress; }
            set { _saveBillingAddress = value; }
        }

        public IBillingAddressModel BillingAddress { get; set; }

        public IPropertyAddressModel PropertyAddress { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public double AccountBalance { get; set; }

        public double ConvenienceFee { get; set; }

        public int FeeSetupId { get; set; }

        public double PaymentAmount
        {
            get
            {
                // Assessment payment takes precedence over current balance: with both flags active
                // the amount is 0; with only PayCurrentBalance active and AccountBalance 120 it is
                // 120, ignoring any set value.
                if (PayAssessmentBalance)
                    return 0;
                if (PayCurrentBalance)
                    return AccountBalance;
                return _paymentAmount;
            }
            set { _paymentAmount = value; }
        }

        public decimal TotalPaymentAmount { get; set; }

        public double TotalAmount
        {
            // With ConvenienceFee 2.5 and PaymentAmount 120 this gives 122.5; an assessment
            // payment yields 0 whatever the fee.
            get { return PayAssessmentBalance ? 0 : ConvenienceFee + PaymentAmount; }
        }

        public string FormattedAccountBalance
        {
            get { return AccountBalance.ToCurrency(); }
        }

        public string FormattedConvenienceFee { get; set; }

        public string FormattedPaymentAmount
        {
            get { return PayAssessmentBalance ? PaymentStringResources.Payments_PayAssessmentPaymentTotalAmount : PaymentAmount.ToCurrency(); }
        }

        public string FormattedTotalAmount
        {
            get { return PayAssessmentBalance ? PaymentStringResources.Payments_PayAssessmentFormattedTotalAmount : TotalAmount.ToCurrency(); }
        }

        public bool PayAssessmentBalance
        {
            // The stored flag only counts for a recurring eCheck; Type is overridden by
            // subclasses, so a credit-card message always reads false here.
            get { return Type == PaymentType.ECheck && Frequency == PaymentFrequency.Recurring && _payAssessmentBalance; }
            set { _payAssessmentBalance = value; }
        }

        public bool PayCurrentBalance
        {
            get { return Type == PaymentType.ECheck && Frequency == PaymentFrequency.Recurring && _payCurrentBalance; }
            set { _payCurrentBalance = value; }
        }
    }
}
