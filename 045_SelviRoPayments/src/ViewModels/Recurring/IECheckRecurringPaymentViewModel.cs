/*
 * Defines the contract a Xamarin.Forms page binds to when setting up a recurring eCheck payment.
 * Commands carry user actions, ValidatableObject properties wrap the billing entries, and boolean
 * flags decide which balance options and help prompts appear. It extends IPaymentsHeaderViewModel,
 * so implementers must also supply the shared header members.
 */
using SelviRo.Core.Models;
using SelviRo.Payments.ViewModels.Core;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels.Recurring
{
    public interface IECheckRecurringPaymentViewModel : IPaymentsHeaderViewModel
    {
        ImageSource InfoImageSource { get; }

        /// <summary>
        /// These are the concrete Xamarin.Forms Command type rather than ICommand, so implementers
        /// can call ChangeCanExecute on them.
        /// </summary>
        Command CancelCommand { get; }
        Command DeleteCommand { get; }
        Command EditFrequencyCommand { get; }
        Command OnInfoTapped { get; }
        Command OnInfoTappedAlert { get; }
        Command OnBalanceInfoTapped { get; }
        Command PayAssessmentBalanceTapped { get; }
        Command PayCurrentBalanceTapped { get; }
        Command SaveCommand { get; }

        List<StateModel> BillingStates { get; set; }
        StateModel BillingState { get; set; }

        string AccountNumber { get; set; }
        string PaymentTypeText { get; set; }
        string PaymentTypeTitle { get; set; }
        string PropertyAddress { get; set; }
        string Title { get; set; }
        string SubledgerDescription { get; set; }

        /// <summary>
        /// IsFormValid can be set, but IsPaymentEnabled is read-only, so the enabled state cannot
        /// be assigned through this interface and must be computed by the implementation.
        /// </summary>
        bool IsFormValid { get; set; }
        bool IsPaymentEnabled { get; }
        bool PayAssessmentBalance { get; set; }
        bool PayCurrentBalance { get; set; }
        bool RadioButtonChecked { get; set; }
        bool ShowAssessmentOption { get; }
        bool ShowAssessmentToggle { get; set; }
        bool ShowCurrentBalanceOption { get; }
        ValidatableObject<string> BillingAddress { get; set; }
        ValidatableObject<string> BillingCity { get; set; }
        ValidatableObject<string> BillingEmail { get; set; }
        ValidatableObject<string> BillingPhone { get; set; }
        ValidatableObject<string> BillingZip { get; set; }
        ValidatableObject<string> PaymentAmount { get; }

        bool ShowAutoPayMsg { get; set; }

        bool ShowAssementHelpOption { get;  }
        bool ShowBalanceHelpOption { get; }
    }
}
