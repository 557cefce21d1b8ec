/*
 * Backs the first payment step by merging payment, address, options, recurring, header and billing
 * contracts. It holds the validatable payment amount, today's and future balance texts with their
 * visibility flags, and toggles for the assessment and current balance choices. It also carries
 * commands for info taps and a popup, plus subledger state through the Ledgers collection and
 * TotalPayment text.
 */
using SelviRo.Common.Models.Ledger;
using SelviRo.Core.Models;
using SelviRo.Core.Templates;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels.Core
{
    public interface IGeneralInfoViewModel : IPaymentViewModel, IPropertyAddressViewModel, IPaymentOptionsViewModel, IRecurringPaymentViewModel, IPaymentsHeaderViewModel, IBillingAddressViewModel
    {
        string BalanceDueToday { get; set; }

        /// <summary>
        /// Redeclared get-only although IBillingAddressViewModel declares it with a setter; one
        /// public property with both accessors satisfies both.
        /// </summary>
        IAddress PropertyAddress2 { get; }

        string BalanceDueFutureDate { get; set; }

        string DisplayFutureDays { get; set; }

        string DisplayFutureDaysPlural { get; set; }

        bool IsOneTimePayment { get; }

        bool DisplayFutureAmountVisibility { get; set; }

        bool DisplayCurrentBalanceVisibility { get; set; }

        bool ShowAssessmentOption { get; }

        bool ShowCurrentBalanceOption { get; }

        bool IsPaymentEnabled { get; }

        ValidatableObject<string> ValidatablePaymentAmount { get; set; }

        ImageSource InfoImageSource { get; }

        ICommand OnInfoTapped { get; }

        ICommand OnCurrentBalInfoTapped { get; }

        Command PayAssessmentBalanceTapped { get; }

        Command PayCurrentBalanceTapped { get; }

        Command OnInfoTappedAlert { get; }

        bool ShowAutoPayMsg { get; set; }

        bool IsSubLedgerEnabled { get; set; }

        bool IsSubLedgerForRecurringEnabled { get; }

        bool ShowBalanceToggle { get; set; }

        bool BalanceToggle { get; set; }

        bool IsLedgerFormEnabled { get; set; }

        bool ShowAssementHelpOption { get; }

        bool ShowCurrentBalanceHelpOption { get; }

        /// <summary>
        /// An ObservableCollection raises change notifications, so bound lists follow added or
        /// removed ledgers.
        /// </summary>
        ObservableCollection<LedgerModel> Ledgers { get; set; }

        string TotalPayment { get; set; }

        string SelectedText { get; set; }

        int SelectedAccount { get; set; }

        /// <summary>
        /// Xamarin.Forms colours, exposed for binding.
        /// </summary>
        Color PrePaidColor { get; set; }

        Color OnlinePaymentColor { get; set; }

        Command ShowPopupCommand { get; }

        bool ShowBalanceParentArea { get; }

    }
}
