/*
 * Holds the bindable state of the payment confirmation screen: the property address, payment
 * method flags, account and confirmation numbers, the recurring schedule and per-subledger payment
 * lines. Each settable property compares the new value with its backing field and raises a change
 * notification only when they differ, so bindings refresh without redundant events. Values are
 * filled through InitializeValues only when the page is reached by new forward navigation; coming
 * back to it keeps what was already set. Several read-only properties are computed from
 * FrequencyId, and its setter raises their notifications because they have no fields of their own.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelviRo.Config.Services;
using SelviRo.Core.Services;
using SelviRo.Core.Templates;
using SelviRo.Core.Utility;
using SelviRo.Payments.Localization;
using SelviRo.Payments.Models;
using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Messages;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels
{
    public partial class ConfirmationViewModel : PaymentViewModelBase, IPaymentConfirmationViewModel
    {
        /// <summary>
        /// Structured address kept beside the separate address strings below; these are independent
        /// fields, so setting one does not update the others.
        /// </summary>
        private IAddress _propertyAddress2;
        private string _propertyAddress;
        private string _propertyCity;
        private string _propertyState;
        private string _propertyZip;
        private string _confirmationText;
        private bool _isBillingSameAsProperty;
        private string _paymentAccountNumberLabel;
        private string _paymentAccountNumber;
        private string _paymentConfirmationNumber;
        private bool _showCreditCard;
        private bool _showECheck;
        private bool _showOneTimePaymentCompleted;
        private bool _showRecurringPaymentCompleted;
        private string _frequencyId;
        private string _paymentDays;
        private string _recurringMonthlyPaymentDay;
        private bool _showRecurringMonthlyPayment;
        private bool _hideRecurringQuarterly;
        private bool _isSubledgerEnabled;
        private RecurringPaymentDates _recurringPaymentDates;
        /// <summary>
        /// Replacing the whole collection raises PropertyChanged here; adding or removing items
        /// raises the collection's own change events instead.
        /// </summary>
        private ObservableCollection<SubledgerPayment> _paymentDetails;
        private bool _payAssessmentOrCurrentBalance;
        private IPaymentDetailMessage _paymentDetailMessage;

        /// <summary>
        /// Both services go straight to the base class; this view model keeps no dependencies of
        /// its own.
        /// </summary>
        public ConfirmationViewModel(IPaymentService paymentService, IConfigService configService) : base(paymentService, configService) { }

        /// <summary>
        /// Picks the displayed total in priority order: the assessment-balance text if that flag is
        /// set, then the current-balance text, otherwise TotalAmount formatted as currency. For
        /// example, with both flags false and TotalAmount 125.5 the currency-formatted amount is
        /// shown.
        /// </summary>
        public override string FormattedTotalAmount => PayAssessmentBalance
            ? PaymentStringResources.Payments_AssessmentBalance
            : PayCurrentBalance
                ? PaymentStringResources.Payments_PayCurrentBalanceFormattedTotalAmount
                : TotalAmount.ToCurrency();

        protected override void OnOnNavigatedTo(INavigationParameters parameters)
        {
            // Only a fresh forward navigation initializes values, so returning to this page by
            // back navigation does not overwrite what is already displayed.
            if (parameters.GetNavigationMode().Equals(NavigationMode.New))
            {
                InitializeValues();
            }
        }

        public override async Task<bool> GoBackButtonPressed()
        {
            // Goes to the navigation root rather than the previous page, so every page pushed
            // between the root and this confirmation is skipped.
            await NavigationService.GoBackToRootAsync();

            // Returns true only after the root navigation has finished.
            return true;
        }

        public IAddress PropertyAddress2
        {
            get => _propertyAddress2;
            set
            {
                // Equals defers to the address type's equality; without an override that is a
                // reference comparison, so an equal but distinct instance still notifies.
                if (Equals(_propertyAddress2, value)) { return; }
                _propertyAddress2 = value;
                OnPropertyChanged();
            }
        }

        public override string PropertyAddress
        {
            get => _propertyAddress;
            protected set
            {
                // Ordinal comparison treats values that differ only by case as different, so such
                // a change still raises a notification.
                if (string.Equals(_propertyAddress, value, StringComparison.Ordinal)) { return; }
                _propertyAddress = value;


                OnPropertyChanged();
            }
        }

        public override string PropertyCity
        {
            get => _propertyCity;
            protected set
            {
                if (string.Equals(_propertyCity, value, StringComparison.Ordinal)) { return; }
                _propertyCity = value;
                OnPropertyChanged();
            }
        }

        public override string PropertyState
        {
            get => _propertyState;
            protected set
            {
                if (string.Equals(_propertyState, value, StringComparison.Ordinal)) { return; }
                _propertyState = value;
                OnPropertyChanged();
            }
        }

        public override string PropertyZip
        {
            get => _propertyZip;
            protected set
            {
                if (string.Equals(_propertyZip, value, StringComparison.Ordinal)) { return; }
                _propertyZip = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Maps the one-letter frequency code to display text. Any code not listed, including null
        /// and "A", falls through to "Annual"; for example "S" gives "Semi-Annual".
        /// </summary>
        public string FrequencyText => FrequencyId switch
        {
            "O" => "One Time Payment",
            "M" => "Monthly",
            "Q" => "Quarterly",
            "S" => "Semi-Annual",
            _ => "Annual"
        };

        public string ConfirmationText
        {
            get => _confirmationText;
            set
            {
                if (string.Equals(_confirmationText, value, StringComparison.Ordinal)) { return; }
                _confirmationText = value;
                OnPropertyChanged();
            }
        }
        public bool IsMonthly => FrequencyId == "M";

        /// <summary>
        /// True for every code except "A" and "M", including null. Example: "S" shows the second
        /// date but not the third or fourth, which appear only for "Q".
        /// </summary>
        public bool IsSecondPaymentVisible => FrequencyId != "A" && FrequencyId != "M";

        public bool IsThirdPaymentVisible => FrequencyId == "Q";
        public bool IsFourthPaymentVisible => FrequencyId == "Q";

        public bool IsBillingSameAsProperty
        {
            get => _isBillingSameAsProperty;
            set
            {
                if (_isBillingSameAsProperty == value) { return; }
                _isBillingSameAsProperty = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Label, account number and confirmation number have private setters, so only this class
        /// writes them and views can only read them.
        /// </summary>
        public string PaymentAccountNumberLabel
        {
            get => _paymentAccountNumberLabel;
            private set
            {
                if (string.Equals(_paymentAccountNumberLabel, value, StringComparison.Ordinal)) { return; }
                _paymentAccountNumberLabel = value;
                OnPropertyChanged();
            }
        }

        public string PaymentAccountNumber
        {
            get => _paymentAccountNumber;
            private set
            {
                if (string.Equals(_paymentAccountNumber, value, StringComparison.Ordinal)) { return; }
                _paymentAccountNumber = value;
                OnPropertyChanged();
            }
        }

        public string PaymentConfirmationNumber
        {
            get => _paymentConfirmationNumber;
            private set
            {
                if (string.Equals(_paymentConfirmationNumber, value, StringComparison.Ordinal)) { return; }
                _paymentConfirmationNumber = value;
                OnPropertyChanged();
            }
        }

        public bool ShowCreditCard
        {
            get => _showCreditCard;
            private set
            {
                if (_showCreditCard == value) { return; }
                _showCreditCard = value;
                OnPropertyChanged();
            }
        }

        public bool ShowECheck
        {
            get => _showECheck;
            private set
            {
                if (_showECheck == value) { return; }
                _showECheck = value;
                OnPropertyChanged();
            }
        }

        public bool ShowOneTimePaymentCompleted
        {
            get => _showOneTimePaymentCompleted;
            set
            {
                if (_showOneTimePaymentCompleted == value) { return; }
                _showOneTimePaymentCompleted = value;
                OnPropertyChanged();
            }
        }

        public bool ShowRecurringPaymentCompleted
        {
            get => _showRecurringPaymentCompleted;
            set
            {
                if (_showRecurringPaymentCompleted == value) { return; }
                _showRecurringPaymentCompleted = value;
                OnPropertyChanged();
            }
        }

        public string FrequencyId
        {
            get => _frequencyId;
            set
            {
                // FrequencyText, IsMonthly and the visibility flags are computed from this value
                // with no backing fields, so their notifications must be raised here or bound
                // controls would keep showing the old frequency; the property's own notification
                // comes last.
                if (string.Equals(_frequencyId, value, StringComparison.Ordinal)) { return; }
                _frequencyId = value;
                OnPropertyChanged(nameof(FrequencyText));
                OnPropertyChanged(nameof(IsMonthly));
                OnPropertyChanged(nameof(IsSecondPaymentVisible));
                OnPropertyChanged(nameof(IsThirdPaymentVisible));
                OnPropertyChanged(nameof(IsFourthPaymentVisible));
                OnPropertyChanged();
            }
        }

        public string PaymentDays
        {
            get => _paymentDays;
            set
            {
                if (string.Equals(_paymentDays, value, StringComparison.Ordinal)) { return; }
                _paymentDays = value;
                OnPropertyChanged();
            }
        }

        public string RecurringMonthlyPaymentDay
        {
            get => _recurringMonthlyPaymentDay;
            set
            {
                if (string.Equals(_recurringMonthlyPaymentDay, value, StringComparison.Ordinal)) { return; }
                _recurringMonthlyPaymentDay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stored separately from IsMonthly, which is derived from FrequencyId; changing
        /// FrequencyId leaves this flag untouched.
        /// </summary>
        public bool ShowRecurringMonthlyPayment
        {
            get => _showRecurringMonthlyPayment;
            set
            {
                if (_showRecurringMonthlyPayment == value) { return; }
                _showRecurringMonthlyPayment = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Independent of IsThirdPaymentVisible and IsFourthPaymentVisible, which follow
        /// FrequencyId alone.
        /// </summary>
        public bool HideRecurringQuarterly
        {
            get => _hideRecurringQuarterly;
            set
            {
                if (_hideRecurringQuarterly == value) { return; }
                _hideRecurringQuarterly = value;
                OnPropertyChanged();
            }
        }

        public bool IsSubledgerEnabled
        {
            get => _isSubledgerEnabled;
            set
            {
                if (_isSubledgerEnabled == value) { return; }
                _isSubledgerEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Private setter, so the recurring dates are assigned only from inside this class.
        /// </summary>
        public RecurringPaymentDates RecurringPaymentDates
        {
            get => _recurringPaymentDates;
            private set
            {
                if (Equals(_recurringPaymentDates, value)) { return; }
                _recurringPaymentDates = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<SubledgerPayment> PaymentDetails
        {
            get => _paymentDetails;
            set
            {
                if (Equals(_paymentDetails, value)) { return; }
                _paymentDetails = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stored flag with no link to the balance flags read by FormattedTotalAmount; setting it
        /// does not refresh that text.
        /// </summary>
        public bool PayAssessmentOrCurrentBalance
        {
            get => _payAssessmentOrCurrentBalance;
            set
            {
                if (_payAssessmentOrCurrentBalance == value)
                { return; }
                _payAssessmentOrCurrentBalance = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Private, so only this class reads or writes the message; it still raises a change
        /// notification like the public properties.
        /// </summary>
        private IPaymentDetailMessage PaymentDetailMessage
        {
            get => _paymentDetailMessage;
            set
            {
                if (Equals(_paymentDetailMessage, value)) { return; }
                _paymentDetailMessage = value;
                OnPropertyChanged();
            }
        }
    }
}
