/*
 * Common contract for payment pages: busy and submit state, title and button texts, amounts as
 * numbers and formatted text, payment type and frequency, cancel and submit commands, and billing
 * address parts. It already inherits the property address and options contracts.
 */
using SelviRo.Payments.ViewModels.Enums;
using System.Windows.Input;

namespace SelviRo.Payments.ViewModels.Core
{
    public interface IPaymentViewModel: IPropertyAddressViewModel, IPaymentOptionsViewModel
    {
        bool IsBusy { get; }

        bool IsSubmitEnabled { get; }

        string PageTitle { get; }

        string SubmitButtonText { get; }

        string CancelButtonText { get; }

        string BillingName { get; }

        double AccountBalance { get; }

        double ConvenienceFee { get; }

        double PaymentAmount { get; }

        /// <summary>
        /// Read-only total beside the separate fee and payment amount.
        /// </summary>
        double TotalAmount { get; }

        string FormattedAccountBalance { get; }

        string FormattedConvenienceFee { get; }

        string FormattedPaymentAmount { get; }

        string FormattedTotalAmount { get; }

        PaymentType Type { get; }

        PaymentFrequency Frequency { get; }

        ICommand OnCancelTapped { get; }

        ICommand OnSubmitTapped { get; }

        string LongBillingAddress { get; }
        string BillingLastAddress { get; }
        string BillingPropertAdd1 { get; }
        string BillingUnitAddress { get; }
    }
}
