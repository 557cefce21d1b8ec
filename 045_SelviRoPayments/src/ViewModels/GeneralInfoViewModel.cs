/*
 * Collects the inputs for the general-information step of a payment: amount or balance choice,
 * billing contact and address, optional per-subledger amounts and, for recurring payments, a
 * frequency and schedule. The constructor wires validation rules and OnEntryValidated handlers
 * onto the seven validatable fields, and Destroy removes those same handlers. On a new navigation
 * it loads states plus either the one-time payment or the recurring payment view into
 * _paymentResponseModel, which submit and SetFutureDate later read without a null check.
 * BalanceToggle triggers GetLedgers, whose ledgers report edits back through
 * Ledger_PropertyChanged to keep TotalPayment and IsSubmitEnabled current. On submit the values
 * are written into the shared PaymentsCache.PaymentDetailMessage, and navigation goes to a card or
 * e-check detail page chosen by type, frequency and the IsPayabli flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelviRo.Common.Models.Ledger;
using SelviRo.Common.Services.Ledger;
using SelviRo.Common.Views.Account;
using SelviRo.Core;
using SelviRo.Core.Enums;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Templates;
using SelviRo.Core.Utility;
using SelviRo.Core.Validation;
using SelviRo.Payments.Models;
using SelviRo.Payments.Services;
using SelviRo.Payments.Validation;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Enums;
using Prism.Navigation;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;

namespace SelviRo.Payments.ViewModels
{
    public partial class GeneralInfoViewModel : PaymentViewModelBase, IGeneralInfoViewModel
    {
        /// <summary>
        /// Used only when the cached message's frequency is not one-time, to load the recurring
        /// payment view instead of the one-time payment.
        /// </summary>
        private readonly IRecurringPaymentService _recurringPaymentService;
        /// <summary>
        /// Queried by GetLedgers with FutureDate, so the balances returned depend on the current
        /// BalanceToggle and display flags.
        /// </summary>
        private readonly ILedgerService _ledgerService;
        /// <summary>
        /// Loaded in OnOnNavigatedTo and read by OnOnSubmitTapped and SetFutureDate, which both
        /// need it assigned first. It supplies IsPayabli, PayabliEntryPoint, the e-check fee flag,
        /// ShowACHActiveFlag and the current and future balance display flags.
        /// </summary>
        private PaymentResponseModel _paymentResponseModel;
        /// <summary>
        /// These billing fields and _paymentAmount form the pristine snapshot filled by
        /// InitializePristineState; GetIsDirty compares the live validatable values against them.
        /// </summary>
        private string _billingAddress;
        private string _billingCity;
        private string _billingEmail;
        private string _billingName;
        private string _billingPhone;
        private string _billingZip;
        /// <summary>
        /// Backing store for FrequencySelection, which holds one of the single-letter codes tested
        /// by IsMonthly, IsQuarterly, IsSemiAnnual and IsAnnual.
        /// </summary>
        private string _frequencySelection;

        /// <summary>
        /// Backing values for the overridden balance flags; the setters keep at most one of them
        /// true.
        /// </summary>
        private bool _payAssessmentBalance;
        private bool _payCurrentBalance;
        /// <summary>
        /// Pristine amount, compared against the live amount text only after being formatted back
        /// to currency text, so the check is a string comparison.
        /// </summary>
        private double _paymentAmount;
        /// <summary>
        /// Raw user choice; the SaveBillingAddress getter also requires that billing is not the
        /// same as the property, so this flag survives toggling that option.
        /// </summary>
        private bool _saveBillingAddress;
        /// <summary>
        /// Raw renewal choice; the IsRenewYearly getter only reports it while IsRenewYearlyVisible
        /// is true.
        /// </summary>
        private bool _isRenewYearly;

        /// <summary>
        /// Validation setup runs inside the constructor, so the rules and OnValidated handlers
        /// already exist on the validatable fields before any page binds to them.
        /// </summary>
        public GeneralInfoViewModel(IPaymentService paymentService,
                                    IRecurringPaymentService recurringPaymentService,
                                    ILedgerService ledgerService,
                                    Config.Services.IConfigService configService)
            : base(paymentService, configService)
        {
            _recurringPaymentService = recurringPaymentService;
            _ledgerService = ledgerService;
            InitializeViewModel();
        }

        /// <summary>
        /// Any frequency other than OneTime selects the recurring help text.
        /// </summary>
        public override HelpTextModule HelpTextModuleName =>
            Frequency == PaymentFrequency.OneTime
                ? HelpTextModule.GeneralInfoForm
                : HelpTextModule.GeneralInfoFormRecurring;

        /// <summary>
        /// Fills the cached payment message from the form, then either shows a configuration error
        /// or navigates to the matching detail page. The message is changed in place, so even the
        /// error path leaves the updated values in the cache.
        /// </summary>
        protected override Task OnOnSubmitTapped()
        {
            // This is the cached instance itself, not a copy, so every assignment below updates
            // PaymentsCache.PaymentDetailMessage directly.
            var message = PaymentsCache.PaymentDetailMessage;
            message.PayAssessmentBalance = PayAssessmentBalance;
            message.PayCurrentBalance = PayCurrentBalance;
            // AdditionalBillingInfo is appended to the street address with no separator when it is
            // present. Hyphens are stripped from the zip, so "12345-6789" is stored as
            // "123456789". The state comes from BillingStateModel.Id, so a state must be selected
            // before this runs.
            message.BillingAddress = new BillingAddressModel()
            {
                BillingName = ValidatableBillingName.Value,
                Address = IsIt.NullOrEmpty(AdditionalBillingInfo) ? ValidatableBillingAddress.Value : ValidatableBillingAddress.Value + AdditionalBillingInfo,
                DisplayBillingAddress = ShowBillingAddress,
                City = ValidatableBillingCity.Value,
                State = BillingStateModel.Id,
                Zip = ValidatableBillingZip.Value.Replace("-", ""),
                Phone = ValidatableBillingPhone.Value,
                Email = ValidatableBillingEmail.Value,
                UnitNumber = BillingUnitNumber
            };
            // The property block is taken from the base-class property values rather than from the
            // validatable billing fields.
            message.PropertyAddress = new PropertyAddressModel()
            {
                PropertyName = PropertyName,
                Address = PropertyAddress,
                DisplayPropertyAddress = ShowPropertyAddress,
                City = PropertyCity,
                State = PropertyState,
                Zip = PropertyZip,
                Phone = PropertyPhone,
                Email = PropertyEmail,
                UnitNumber = BillingUnitNumber
            };

            message.RecurringPaymentDates = RecurringPaymentDates;
            message.IsRenewPlan = IsRenewYearly;
            message.FrequencyId = FrequencySelection;
            message.IsECheckFeeTurnOffForRecurPayMent = _paymentResponseModel.IsECheckFeeTurnOffForRecurPayMent;
            message.IsBillingSameAsProperty = IsBillingSameAsProperty;
            message.SaveBillingAddress = SaveBillingAddress;
            // The value is parsed with NumberStyles.Currency in the current culture, so in en-US
            // "$1,234.50" gives 1234.5, and text that does not parse throws. When Ledgers is
            // loaded, the subledger sum below overwrites this value.
            message.PaymentAmount =
                    double.Parse(ValidatablePaymentAmount.Value, NumberStyles.Currency);
            // The name is split on single spaces: "Ann Marie Smith" gives FirstName "Ann" and
            // LastName "Marie", while a one-word name leaves LastName null.
            message.FirstName = IsIt.NullOrEmpty(ValidatableBillingName.Value)
                ? null
                : ValidatableBillingName.Value.Split(' ')[0];
            message.LastName = IsIt.NullOrEmpty(ValidatableBillingName.Value) || ValidatableBillingName.Value.Split(' ').Length < 2
                ? null
                : ValidatableBillingName.Value.Split(' ')[1];
            // When ledgers are loaded, the payment amount becomes the sum of the subledger
            // payments built here instead of the typed amount.
            if (Ledgers != null)
            {
                // For a one-time payment, every loaded ledger gets a SubledgerPayment from its own
                // Amount text. Rows left at zero are included too.
                if (IsOneTimePayment)
                {
                    message.SubledgerPayments = new List<SubledgerPayment>();

                    foreach (var items in Ledgers)
                    {
                        message.SubledgerPayments.Add(
                         new SubledgerPayment()
                         {
                             SubledgerId = items.Id,
                             Description = items.Description,
                             SubledgerAmount = FormatIt.ToDecimal(items.Amount.Value)
                         });
                    }

                    // Writes back the same object that was read from the cache.
                    PaymentsCache.PaymentDetailMessage = message;
                }
                else if (!IsOneTimePayment)
                {
                    // For a recurring payment, only the ledger picked through ShowPopupCommand is
                    // used, and it carries the whole typed amount. The match is dereferenced
                    // without a check, so an account must have been chosen first; SelectedAccount
                    // starts at -1.
                    var item = Ledgers.ToList().Find(x => x.Id == SelectedAccount);
                    message.SubledgerPayments =
                        new List<SubledgerPayment>()
                        {
                         new SubledgerPayment()
                         {
                             SubledgerId = SelectedAccount,
                             Description = item.Description,
                             SubledgerAmount = FormatIt.ToDecimal(ValidatablePaymentAmount.Value)
                         }
                        };
                }

                // Totals the subledger amounts as decimal before converting to double, so 100.00 +
                // 25.50 becomes PaymentAmount 125.5.
                var subTotalAmt = decimal.Zero;
                foreach (var subl in message.SubledgerPayments)
                {
                    subTotalAmt += subl.SubledgerAmount;
                }

                message.PaymentAmount = Convert.ToDouble(subTotalAmt);
            }

            // Only one-time credit-card payments through Payabli need an entry point; a null,
            // empty or whitespace value shows an error and returns without navigating.
            if (Type.Equals(PaymentType.CreditCard) &&
                _paymentResponseModel.IsPayabli)
            {
                if (Frequency.Equals(PaymentFrequency.OneTime) &&
                    string.IsNullOrWhiteSpace(_paymentResponseModel.PayabliEntryPoint))
                {
                    return DialogService.ShowNotification(
                        "Error",
                        "The payment entry point has not been configured for this association",
                        StringResources.DialogOKButton);
                }
               
            }

            // Route table. Card plus one-time goes to OneTimePayabliPage or
            // OneTimeCreditCardDetailPage, and card plus recurring goes to RecurringPayabliPage or
            // RecurringCreditCardDetailPage, each chosen by IsPayabli. Any other type goes to the
            // one-time or recurring e-check page, where IsPayabli plays no part.
            return NavigationService.NavigateAsync(
                Type.Equals(PaymentType.CreditCard)
                    ? Frequency.Equals(PaymentFrequency.OneTime)
                        ? _paymentResponseModel.IsPayabli 
                            ? "OneTimePayabliPage" 
                            : "OneTimeCreditCardDetailPage"
                        : _paymentResponseModel.IsPayabli
                            ? "RecurringPayabliPage"
                            : "RecurringCreditCardDetailPage"
                    : Frequency.Equals(PaymentFrequency.OneTime)
                        ? "OneTimeECheckDetailPage"
                        : "RecurringECheckDetailPage");
        }

        /// <summary>
        /// Detaches the seven OnEntryValidated handlers added in InitializeViewModel and the ledger
        /// handlers added in GetLedgers, clears Ledgers and then calls the base Destroy. Any
        /// exception is passed to the exception handler instead of being thrown.
        /// </summary>
        public override void Destroy()
        {
            try
            {
                ValidatableBillingAddress.OnValidated -= OnEntryValidated;
                ValidatableBillingCity.OnValidated -= OnEntryValidated;
                ValidatableBillingEmail.OnValidated -= OnEntryValidated;
                ValidatableBillingName.OnValidated -= OnEntryValidated;
                ValidatableBillingPhone.OnValidated -= OnEntryValidated;
                ValidatableBillingZip.OnValidated -= OnEntryValidated;
                ValidatablePaymentAmount.OnValidated -= OnEntryValidated;

                if (Ledgers != null && Ledgers.Count > 0)
                {
                    foreach (var ledger in Ledgers)
                    {
                        ledger.PropertyChanged -= Ledger_PropertyChanged;
                    }
                }

                // Setting Ledgers to null also raises change notifications for ShowPopupCommand
                // and IsSubmitEnabled through its setter.
                Ledgers = null;
                base.Destroy();
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(GeneralInfoViewModel), nameof(Destroy)));
            }
        }

        /// <summary>
        /// A New navigation loads everything. Any other mode, such as coming back from
        /// NewFrequencyPage, only pulls the schedule back from the cached message that the
        /// frequency page may have edited.
        /// </summary>
        protected override void OnOnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode().Equals(NavigationMode.New))
            {
                // The load is posted to the main thread and this method returns before it
                // finishes; IsBusy covers the asynchronous part.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        IsSubLedgerEnabled = ConfigService.ConfigDetails.PaymentModAvailable.SubledgersEnabled;
                        IsOneTimePayment = Frequency.Equals(PaymentFrequency.OneTime);
                        // The per-ledger form is only for one-time payments with subledgers
                        // enabled; recurring payments use IsSubLedgerForRecurringEnabled instead.
                        IsLedgerFormEnabled = IsSubLedgerEnabled && IsOneTimePayment;
                        BillingStates = await ConfigService.GetStates();

                        // The service is chosen from the cached message's frequency, while
                        // IsOneTimePayment above comes from the Frequency property.
                        if (PaymentsCache.PaymentDetailMessage.Frequency == PaymentFrequency.OneTime)
                        {
                            _paymentResponseModel = await PaymentService.GetPayment();
                        }
                        else
                        {
                            _paymentResponseModel = await _recurringPaymentService.GetRecurringPaymentView();
                        }

                        // Controls whether the ACH autopay notice is shown; OnInfoTappedAlert
                        // shows its explanation.
                        ShowAutoPayMsg = _paymentResponseModel.ShowACHActiveFlag;
                        // InitializeValues runs only after _paymentResponseModel has been
                        // assigned, so values that depend on the response are available to it.
                        InitializeValues();
                    }
                    catch (Exception ex)
                    {
                        // A load failure is reported to the exception handler and not rethrown;
                        // the finally block still clears IsBusy.
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(GeneralInfoViewModel), nameof(OnOnNavigatedTo)));
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
                return;
            }

            // Falls back to an empty schedule when the cache has none, so RecurringPaymentDates is
            // never null after a back navigation and IsRecurringValid's null check still passes.
            RecurringPaymentDates = RecurringPaymentMessage.RecurringPaymentDates ?? new RecurringPaymentDates();
        }

        /// <summary>
        /// Dirty when any tracked billing field or the amount text differs from the snapshot; the
        /// unit number, state, balance toggles and frequency are not part of this check.
        /// </summary>
        protected override bool GetIsDirty() =>
            ValidatablePaymentAmount.Value != _paymentAmount.ToCurrency()
            || ValidatableBillingName.Value != _billingName
            || ValidatableBillingAddress.Value != _billingAddress
            || ValidatableBillingCity.Value != _billingCity
            || ValidatableBillingZip.Value != _billingZip
            || ValidatableBillingPhone.Value != _billingPhone
            || ValidatableBillingEmail.Value != _billingEmail;

        /// <summary>
        /// A one-time payment is always valid here. Because &amp;&amp; binds tighter than ||, any
        /// other frequency needs both a schedule and a non-empty frequency code.
        /// </summary>
        private bool IsRecurringValid() =>
            Frequency is PaymentFrequency.OneTime ||
            RecurringPaymentDates != null && !string.IsNullOrEmpty(FrequencySelection);

        /// <summary>
        /// Needs at least one ledger and a positive sum; ledgers whose amounts are all zero make
        /// this false.
        /// </summary>
        private bool IsTotalPaymentValid() => Ledgers != null && Ledgers?.Count > 0 && LedgerTotalPayment() > 0;

        /// <summary>
        /// A typed view of the shared cached message; the setter ignores an equal value and raises
        /// a change notification only on a real replacement.
        /// </summary>
        private IPaymentDetailMessage RecurringPaymentMessage
        {
            get => PaymentsCache.PaymentDetailMessage;
            set
            {
                if (Equals(RecurringPaymentMessage, value))
                {
                    return;
                }
                PaymentsCache.PaymentDetailMessage = value;
                OnPropertyChanged(nameof(RecurringPaymentMessage));
            }
        }

        /// <summary>
        /// A null or empty command parameter is mapped to "M" (monthly) before calling the string
        /// overload.
        /// </summary>
        private Task LoadFrequencyEditor(object frequencySelection) =>
         LoadFrequencyEditor(IsIt.NullOrEmpty(frequencySelection)  ? "M" : frequencySelection.ToString());

        /// <summary>
        /// Stores the selection, which also resets the default schedule through the
        /// FrequencySelection setter. It then copies the schedule and frequency id into the cached
        /// message for NewFrequencyPage to read, and navigates there.
        /// </summary>
        private Task LoadFrequencyEditor(string frequencySelection)
        {
            FrequencySelection = frequencySelection;

            // This fallback only matters for a direct call with an empty value: FrequencySelection
            // keeps that empty value while the cached FrequencyId gets "M".
            var frequencyId = IsIt.NullOrEmpty(frequencySelection) ? "M" : frequencySelection;

            // The finally block clears IsBusy as soon as NavigateAsync hands back its task, not
            // when the navigation completes.
            try
            {
                IsBusy = true;
                RecurringPaymentMessage.RecurringPaymentDates = RecurringPaymentDates;
                RecurringPaymentMessage.FrequencyId = frequencyId;

                return NavigationService.NavigateAsync("NewFrequencyPage");
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// Each read creates a new Command that flips the flag; the flag setters enforce that the
        /// two balance options exclude each other.
        /// </summary>
        public Command PayAssessmentBalanceTapped =>
         new Command(() => PayAssessmentBalance = !PayAssessmentBalance);

        public Command PayCurrentBalanceTapped =>
            new Command(() => PayCurrentBalance = !PayCurrentBalance);

        /// <summary>
        /// Both info commands show a title and help text taken from the configuration, with an OK
        /// button.
        /// </summary>
        public ICommand OnInfoTapped => new Command(ShowAssessmentBalanceMessage);

        public ICommand OnCurrentBalInfoTapped => new Command(ShowCurrentBalanceMessage);

        private void ShowCurrentBalanceMessage(object obj)
        {
            string title = ConfigService.ConfigDetails.CurrentBalanceMessage.Title;
            DialogService.ShowNotification(title, ConfigService.ConfigDetails.CurrentBalanceMessage.HelpText, StringResources.DialogOKButton);
        }

        private void ShowAssessmentBalanceMessage(object obj)
        {
            string title = ConfigService.ConfigDetails.AssessmentBalanceMessage.Title;
            DialogService.ShowNotification(title, ConfigService.ConfigDetails.AssessmentBalanceMessage.HelpText, StringResources.DialogOKButton);
        }

        /// <summary>
        /// The command parameter is the frequency code passed from the view.
        /// </summary>
        public ICommand EditFrequencyTapped => new Command(async frequencySelection => await LoadFrequencyEditor(frequencySelection));

        /// <summary>
        /// Opens the account picker only when ledgers are loaded. A dismissal whose result is a
        /// LedgerModel records its Id, a label made of the description, a space and the formatted
        /// balance, and its two colors. Any other result leaves the previous choice unchanged.
        /// </summary>
        public Command ShowPopupCommand => new Command(() =>
        {
            if (Ledgers != null && Ledgers.Count > 0)
            {
                var selectTransactionPopup = new SelectTransactionPopup(Ledgers.ToList());
                selectTransactionPopup.Dismissed += (sender, args) =>
                {
                    if (args.Result is LedgerModel item)
                    {
                        SelectedAccount = item.Id;
                        SelectedText = item.Description + " " + item.FormattedBalance;
                        PrePaidColor = item.PrePaidColor;
                        OnlinePaymentColor = item.OnlinePaymentColor;
                    }
                };
                ((Application.Current).MainPage).Navigation.ShowPopup(selectTransactionPopup);
            }
        });

        private string selectedText;
        public string SelectedText
        {
            get => selectedText;
            set
            {
                if (string.Equals(selectedText, value, StringComparison.Ordinal))
                {
                    return;
                }

                selectedText = value;
                OnPropertyChanged(nameof(SelectedText));
            }
        }

        /// <summary>
        /// -1 means no account chosen yet; GetLedgers also drops ledgers whose Id is -1, so this
        /// value never matches a loaded ledger.
        /// </summary>
        private int selectedAccount = -1;
        public int SelectedAccount
        {
            get => selectedAccount;
            set
            {
                if (selectedAccount == value)
                {
                    return;
                }

                selectedAccount = value;
                OnPropertyChanged(nameof(SelectedAccount));
            }
        }


        private Color prePaidColor;
        public Color PrePaidColor
        {
            get => prePaidColor;
            set
            {
                if (prePaidColor == value)
                {
                    return;
                }

                prePaidColor = value;
                OnPropertyChanged(nameof(PrePaidColor));
            }
        }

        private Color onlinePaymentColor;
        public Color OnlinePaymentColor
        {
            get => onlinePaymentColor;
            set
            {
                if (onlinePaymentColor == value)
                {
                    return;
                }

                onlinePaymentColor = value;
                OnPropertyChanged(nameof(OnlinePaymentColor));
            }
        }

        /// <summary>
        /// Replacing the list also notifies ShowPopupCommand and IsSubmitEnabled, because both
        /// depend on whether ledgers exist.
        /// </summary>
        private ObservableCollection<LedgerModel> ledgers;
        public ObservableCollection<LedgerModel> Ledgers
        {
            get => ledgers;
            set
            {
                if (Equals(ledgers, value))
                {
                    return;
                }

                ledgers = value;
                OnPropertyChanged(nameof(ShowPopupCommand));
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(Ledgers));
            }
        }

        /// <summary>
        /// Starts as zero currency text and is recomputed from the ledger amounts by
        /// Ledger_PropertyChanged and reset by GetLedgers.
        /// </summary>
        private string totalPayment = FormatIt.ToCurrency(0);
        public string TotalPayment
        {
            get => totalPayment;
            set
            {
                if (string.Equals(totalPayment, value, StringComparison.Ordinal))
                {
                    return;
                }

                totalPayment = value;
                OnPropertyChanged(nameof(TotalPayment));
            }
        }

        private IAddress propertyAddress2;
        public IAddress PropertyAddress2
        {
            get => propertyAddress2;
            set
            {
                if (Equals(propertyAddress2, value))
                {
                    return;
                }

                propertyAddress2 = value;
                OnPropertyChanged(nameof(PropertyAddress2));
            }
        }

        private bool showAutoPayMsg;
        public bool ShowAutoPayMsg
        {
            get => showAutoPayMsg;
            set
            {
                if (showAutoPayMsg == value)
                {
                    return;
                }

                showAutoPayMsg = value;
                OnPropertyChanged(nameof(ShowAutoPayMsg));
            }
        }
        private IAddress address;
        public IAddress BillingAddress2
        {
            get => address;
            set
            {
                if (Equals(address, value))
                {
                    return;
                }

                address = value;
                OnPropertyChanged(nameof(BillingAddress2));
            }
        }

        /// <summary>
        /// Manual amount entry is enabled only when neither balance option is chosen.
        /// </summary>
        public bool IsPaymentEnabled => !PayAssessmentBalance && !PayCurrentBalance;
        /// <summary>
        /// Turning this on clears PayCurrentBalance. That setter sees this flag already set, so the
        /// exchange stops after one step. The amount is then re-validated and all the dependent
        /// bindings are refreshed.
        /// </summary>
        public override bool PayAssessmentBalance
        {
            get => _payAssessmentBalance;
            set
            {
                if (_payAssessmentBalance == value)
                {
                    return;
                }

                _payAssessmentBalance = value;
                OnPropertyChanged(nameof(PayAssessmentBalanceTapped));
                OnPropertyChanged(nameof(IsSubLedgerForRecurringEnabled));
                base.PayAssessmentBalance = value;


                if (PayAssessmentBalance && PayCurrentBalance)
                {
                    PayCurrentBalance = false;
                }

                ValidatablePaymentAmount.Validate();
                RaisePropertyChanged(nameof(PayAssessmentBalance));
                RaisePropertyChanged(nameof(IsPaymentEnabled));
                RaisePropertyChanged(nameof(PayCurrentBalance));
                RaisePropertyChanged(nameof(ValidatablePaymentAmount));
                RaisePropertyChanged(nameof(PaymentAmount));
                RaisePropertyChanged(nameof(IsSubmitEnabled));
            }
        }

        /// <summary>
        /// Mirror of PayAssessmentBalance. Turning this on clears the assessment option, then
        /// re-validates the amount and refreshes the same bindings.
        /// </summary>
        public override bool PayCurrentBalance
        {
            get => _payCurrentBalance;
            set
            {
                if (_payCurrentBalance == value)
                {
                    return;
                }
                _payCurrentBalance = value;
                OnPropertyChanged(nameof(PayCurrentBalanceTapped));
                OnPropertyChanged(nameof(IsSubLedgerForRecurringEnabled));
                base.PayCurrentBalance = value;

                if (PayCurrentBalance && PayAssessmentBalance)
                {
                    PayAssessmentBalance = false;
                }

                ValidatablePaymentAmount.Validate();
                RaisePropertyChanged(nameof(PayCurrentBalance));
                RaisePropertyChanged(nameof(IsPaymentEnabled));
                RaisePropertyChanged(nameof(PayAssessmentBalance));
                RaisePropertyChanged(nameof(ValidatablePaymentAmount));
                RaisePropertyChanged(nameof(PaymentAmount));
                RaisePropertyChanged(nameof(IsSubmitEnabled));
            }
        }

        /// <summary>
        /// Each read takes the shared circle-info icon and sets its tint before returning it.
        /// </summary>
        public ImageSource InfoImageSource
        {
            get
            {
                var infoImageSource = ImageSources.CircleInfo;
                infoImageSource.Color = Color.FromHex("#016297");
                return infoImageSource;
            }
        }

        /// <summary>
        /// Raises SaveBillingAddress too, because that getter reads this flag, and
        /// SubBillingSameAsProperty, which mirrors it.
        /// </summary>
        public bool IsBillingSameAsProperty
        {
            get => _isBillingSameAsProperty;
            set
            {
                if (_isBillingSameAsProperty == value)
                {
                    return;
                }

                _isBillingSameAsProperty = value;
                OnPropertyChanged(nameof(SaveBillingAddress));
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(SubBillingSameAsProperty));
                OnPropertyChanged(nameof(IsBillingSameAsProperty));
            }
        }

        private string balanceDueToday;
        public string BalanceDueToday
        {
            get => balanceDueToday;
            set
            {
                if (string.Equals(balanceDueToday, value, StringComparison.Ordinal))
                {
                    return;
                }

                balanceDueToday = value;
                OnPropertyChanged(nameof(BalanceDueToday));
            }
        }

        private string balanceDueFutureDate;
        public string BalanceDueFutureDate
        {
            get => balanceDueFutureDate;
            set
            {
                if (string.Equals(balanceDueFutureDate, value, StringComparison.Ordinal))
                {
                    return;
                }

                balanceDueFutureDate = value;
                OnPropertyChanged(nameof(BalanceDueFutureDate));
            }
        }

        public string DisplayFutureDays
        {
            get => displayFutureDays;
            set
            {
                if (string.Equals(displayFutureDays, value, StringComparison.Ordinal))
                {
                    return;
                }

                displayFutureDays = value;
                OnPropertyChanged(nameof(DisplayFutureDays));
            }
        }

        public string DisplayFutureDaysPlural
        {
            get => displayFutureDaysPlural;
            set
            {
                if (string.Equals(displayFutureDaysPlural, value, StringComparison.Ordinal))
                {
                    return;
                }

                displayFutureDaysPlural = value;
                OnPropertyChanged(nameof(DisplayFutureDaysPlural));
            }
        }

        /// <summary>
        /// This option and the assessment option both notify ShowBalanceParentArea, which is shown
        /// while either is visible.
        /// </summary>
        private bool showCurrentBalanceOption;
        public bool ShowCurrentBalanceOption
        {
            get => showCurrentBalanceOption;
            private set
            {
                if (showCurrentBalanceOption == value)
                {
                    return;
                }

                showCurrentBalanceOption = value;
                OnPropertyChanged(nameof(ShowBalanceParentArea));
                OnPropertyChanged(nameof(ShowCurrentBalanceOption));
            }
        }

        private bool showCurrentBalanceHelpOption;
        public bool ShowCurrentBalanceHelpOption
        {
            get => showCurrentBalanceHelpOption;
            private set
            {
                if (showCurrentBalanceHelpOption == value)
                {
                    return;
                }

                showCurrentBalanceHelpOption = value;
                OnPropertyChanged(nameof(ShowCurrentBalanceHelpOption));
            }
        }

        private bool showAssessmentHelpOption;
        public bool ShowAssementHelpOption
        {
            get => showAssessmentHelpOption;
            private set
            {
                if (showAssessmentHelpOption == value)
                {
                    return;
                }

                showAssessmentHelpOption = value;
                OnPropertyChanged(nameof(ShowAssementHelpOption));
            }
        }

        private bool showAssessmentOption;
        public bool ShowAssessmentOption
        {
            get => showAssessmentOption;
            private set
            {
                if (showAssessmentOption == value)
                {
                    return;
                }

                showAssessmentOption = value;
                OnPropertyChanged(nameof(ShowBalanceParentArea));
                OnPropertyChanged(nameof(ShowAssessmentOption));
            }
        }

        private bool isSubLedgerEnabled;
        public bool IsSubLedgerEnabled
        {
            get => isSubLedgerEnabled;
            set
            {
                if (isSubLedgerEnabled == value)
                {
                    return;
                }

                isSubLedgerEnabled = value;
                OnPropertyChanged(nameof(IsSubLedgerForRecurringEnabled));
                OnPropertyChanged(nameof(IsSubLedgerEnabled));
            }
        }

        /// <summary>
        /// The recurring account picker is offered only with subledgers on, a recurring payment and
        /// no balance option chosen. The flag setters raise this property when any of those inputs
        /// change.
        /// </summary>
        public bool IsSubLedgerForRecurringEnabled => IsSubLedgerEnabled && !IsOneTimePayment && IsPaymentEnabled;

        private bool isLedgerFormEnabled;

        public bool IsLedgerFormEnabled
        {
            get => isLedgerFormEnabled;
            set
            {
                if (isLedgerFormEnabled == value)
                {
                    return;
                }

                isLedgerFormEnabled = value;
                OnPropertyChanged(nameof(IsLedgerFormEnabled));
            }
        }

        private bool showBalanceToggle;

        public bool ShowBalanceToggle
        {
            get => showBalanceToggle;
            set
            {
                if (showBalanceToggle == value)
                {
                    return;
                }

                showBalanceToggle = value;
                OnPropertyChanged(nameof(ShowBalanceToggle));
            }
        }

        public bool ShowBalanceParentArea => ShowAssessmentOption || ShowCurrentBalanceOption;

        private bool _balanceToggle;
        /// <summary>
        /// Switching the toggle swaps which balance area is visible and reloads the ledgers.
        /// SetFutureDate then picks a date that matches the new toggle, so the balances shown match
        /// the chosen view.
        /// </summary>
        public bool BalanceToggle
        {
            get => _balanceToggle;
            set
            {
                if (_balanceToggle == value)
                {
                    return;
                }

                _balanceToggle = value;

                DisplayCurrentBalanceVisibility = !value;
                DisplayFutureAmountVisibility = value;
                GetLedgers();
                RaisePropertyChanged(nameof(BalanceToggle));
            }
        }

        private bool displayPhoneLabel;
        public bool DisplayPhoneLabel
        {
            get => displayPhoneLabel;
            set
            {
                if (displayPhoneLabel == value)
                {
                    return;
                }

                displayPhoneLabel = value;
                OnPropertyChanged(nameof(DisplayPhoneLabel));
            }
        }

        /// <summary>
        /// Reported false whenever billing is the same as the property, whatever the stored choice;
        /// the stored choice returns once that option is turned off.
        /// </summary>
        public bool SaveBillingAddress
        {
            get => _saveBillingAddress && !IsBillingSameAsProperty;
            set
            {
                if (_saveBillingAddress == value)
                {
                    return;
                }

                _saveBillingAddress = value;
                OnPropertyChanged(nameof(SaveBillingAddress));
            }
        }

        /// <summary>
        /// The validatable setters only notify when the whole object is replaced. A replacement
        /// would not carry the rules and handlers that InitializeViewModel attached to the original
        /// instance.
        /// </summary>
        public ValidatableObject<string> ValidatablePaymentAmount
        {
            get => validatablePaymentAmount;
            set
            {
                if (Equals(validatablePaymentAmount, value))
                {
                    return;
                }

                validatablePaymentAmount = value;
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(ValidatablePaymentAmount));
            }
        }

        public ValidatableObject<string> ValidatableBillingName
        {
            get => validatableBillingName;
            set
            {
                if (Equals(validatableBillingName, value))
                {
                    return;
                }

                validatableBillingName = value;
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(ValidatableBillingName));
            }
        }

        public ValidatableObject<string> ValidatableBillingAddress
        {
            get => validatableBillingAddress;
            set
            {
                if (Equals(validatableBillingAddress, value))
                {
                    return;
                }

                validatableBillingAddress = value;
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(ValidatableBillingAddress));
            }
        }

        public ValidatableObject<string> ValidatableBillingCity
        {
            get => validatableBillingCity;
            set
            {
                if (Equals(validatableBillingCity, value))
                {
                    return;
                }

                validatableBillingCity = value;
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(ValidatableBillingCity));
            }
        }

        public ValidatableObject<string> ValidatableBillingZip
        {
            get => validatableBillingZip;
            set
            {
                if (Equals(validatableBillingZip, value))
                {
                    return;
                }

                validatableBillingZip = value;
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(ValidatableBillingZip));
            }
        }

        public ValidatableObject<string> ValidatableBillingEmail
        {
            get => validatableBillingEmail;
            set
            {
                if (Equals(validatableBillingEmail, value))
                {
                    return;
                }

                validatableBillingEmail = value;
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(ValidatableBillingEmail));
            }
        }

        public ValidatableObject<string> ValidatableBillingPhone
        {
            get => validatableBillingPhone;
            set
            {
                if (Equals(validatableBillingPhone, value))
                {
                    return;
                }

                validatableBillingPhone = value;
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(ValidatableBillingPhone));
            }
        }

        private string billingUnitNumber;
        public string BillingUnitNumber
        {
            get => billingUnitNumber;
            set
            {
                if (string.Equals(billingUnitNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                billingUnitNumber = value;
                OnPropertyChanged(nameof(BillingUnitNumber));
            }
        }

        private string showBillingAddress;
        public string ShowBillingAddress
        {
            get => showBillingAddress;
            set
            {
                if (string.Equals(showBillingAddress, value, StringComparison.Ordinal))
                {
                    return;
                }

                showBillingAddress = value;
                OnPropertyChanged(nameof(ShowBillingAddress));
            }
        }

        private string showPropertyAddress;
        public string ShowPropertyAddress
        {
            get => showPropertyAddress;
            set
            {
                if (string.Equals(showPropertyAddress, value, StringComparison.Ordinal))
                {
                    return;
                }

                showPropertyAddress = value;
                OnPropertyChanged(nameof(ShowPropertyAddress));
            }
        }

        private string displayFutureDaysAmount;

        public string DisplayFutureDaysAmount
        {
            get => displayFutureDaysAmount;
            set
            {
                if (string.Equals(displayFutureDaysAmount, value, StringComparison.Ordinal))
                {
                    return;
                }

                displayFutureDaysAmount = value;
                OnPropertyChanged(nameof(DisplayFutureDaysAmount));
            }
        }

        private bool displayFutureAmountVisibility;

        public bool DisplayFutureAmountVisibility
        {
            get => displayFutureAmountVisibility;
            set
            {
                if (displayFutureAmountVisibility == value)
                {
                    return;
                }

                displayFutureAmountVisibility = value;
                OnPropertyChanged(nameof(DisplayFutureAmountVisibility));
            }
        }

        private bool displayCurrentBalanceVisibility;

        public bool DisplayCurrentBalanceVisibility
        {
            get => displayCurrentBalanceVisibility;
            set
            {
                if (displayCurrentBalanceVisibility == value)
                {
                    return;
                }

                displayCurrentBalanceVisibility = value;
                OnPropertyChanged(nameof(DisplayCurrentBalanceVisibility));
            }
        }

        /// <summary>
        /// IsSubmitEnabled requires a selected state unless billing is the same as the property.
        /// </summary>
        public StateModel BillingStateModel
        {
            get => billingStateModel;
            set
            {
                if(Equals(billingStateModel, value))
                {
                    return;
                }

                billingStateModel = value;
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(BillingStateModel));
            }
        }

        private List<StateModel> billingStates;
        public List<StateModel> BillingStates
        {
            get => billingStates;
            private set
            {
                if (Equals(billingStates, value))
                {
                    return;
                }

                billingStates = value;
                OnPropertyChanged(nameof(BillingStates));
            }
        }
        private string propertyAddress;
        public override string PropertyAddress
        {
            get => propertyAddress;
            protected set
            {
                
                if (string.Equals(propertyAddress, value, StringComparison.Ordinal))
                {
                    return;
                }

                propertyAddress = value;
                OnPropertyChanged(nameof(PropertyAddress));
            }
        }
        private string propertyCity;
        public override string PropertyCity
        {
            get => propertyCity;
            protected set
            {
                if (string.Equals(propertyCity, value, StringComparison.Ordinal))
                {
                    return;
                }

                propertyCity = value;
                OnPropertyChanged(nameof(PropertyCity));
            }
        }
        private string propertyState;
        public override string PropertyState
        {
            get => propertyState;
            protected set
            {
                if (string.Equals(propertyState, value, StringComparison.Ordinal))
                {
                    return;
                }

                propertyState = value;
                OnPropertyChanged(nameof(PropertyState));
            }
        }
        private string propertyZip;
        public override string PropertyZip
        {
            get => propertyZip;
            protected set
            {
                if (string.Equals(propertyZip, value, StringComparison.Ordinal))
                {
                    return;
                }

                propertyZip = value;
                OnPropertyChanged(nameof(PropertyZip));
            }
        }
        /// <summary>
        /// The amount condition passes if either balance option is on, the typed amount is valid,
        /// or the ledger total is positive. For example, PayCurrentBalance being on bypasses an
        /// invalid typed amount. Every billing field must also be valid, the phone non-empty, a
        /// state present unless billing matches the property, and the recurring schedule valid.
        /// </summary>
        public override bool IsSubmitEnabled =>
            (PayAssessmentBalance
            || PayCurrentBalance
            || ValidatablePaymentAmount.IsValid
            || IsTotalPaymentValid())
            && ValidatableBillingName.IsValid
            && ValidatableBillingAddress.IsValid
            && ValidatableBillingCity.IsValid
            && ValidatableBillingZip.IsValid
            && ValidatableBillingPhone.IsValid && !IsIt.NullOrEmpty(ValidatableBillingPhone.Value)
            && ValidatableBillingEmail.IsValid
            && (IsBillingSameAsProperty || !IsIt.NullOrEmpty(BillingStateModel))
            && IsRecurringValid();

        private bool isOneTimePayment;

        /// <summary>
        /// Set from Frequency on a New navigation. It drives the submit branch for subledger
        /// payments and the Recurring flag set on each ledger.
        /// </summary>
        public bool IsOneTimePayment
        {
            get => isOneTimePayment;
            set
            {
                if (isOneTimePayment == value)
                {
                    return;
                }

                isOneTimePayment = value;
                OnPropertyChanged(nameof(IsSubLedgerForRecurringEnabled));
                OnPropertyChanged(nameof(IsOneTimePayment));
            }
        }

        /// <summary>
        /// Null means balances are loaded for now; a value means future balances, which also
        /// selects BalanceDueFutureDate in GetLedgers.
        /// </summary>
        private DateTime? futureDate;
        public DateTime? FutureDate
        {
            get => futureDate;
            set
            {
                if (Equals(futureDate, value))
                {
                    return;
                }

                futureDate = value;
                OnPropertyChanged(nameof(FutureDate));
            }
        }

        /// <summary>
        /// Reports true only while renewal is visible, so a monthly frequency never sends
        /// IsRenewPlan true.
        /// </summary>
        public bool IsRenewYearly
        {
            get => _isRenewYearly && IsRenewYearlyVisible;
            set
            {
                if (_isRenewYearly == value)
                {
                    return;
                }

                _isRenewYearly = value;

                OnPropertyChanged(nameof(IsRenewYearly));
            }
        }

        private bool isRenewYearlyVisible;

        /// <summary>
        /// Raises IsRenewYearly as well, because that getter reads this flag.
        /// </summary>
        public bool IsRenewYearlyVisible
        {
            get => isRenewYearlyVisible;
            set
            {
                if (isRenewYearlyVisible == value)
                {
                    return;
                }

                isRenewYearlyVisible = value;
                OnPropertyChanged(nameof(IsRenewYearly));
                OnPropertyChanged(nameof(IsRenewYearlyVisible));
            }
        }

        /// <summary>
        /// A change rebuilds the default schedule, which also clears the renewal choice, and then
        /// shows the renewal option only for "Q", "A" or "S". Errors in this chain go to the
        /// exception handler, and the new value has already been stored by then.
        /// </summary>
        public string FrequencySelection
        {
            get => _frequencySelection;
            set
            {
                if (string.Equals(_frequencySelection, value, StringComparison.Ordinal))
                {
                    return;
                }
                try
                {
                    _frequencySelection = value;
                    OnPropertyChanged(nameof(IsSubmitEnabled));
                    OnPropertyChanged(nameof(IsMonthly));
                    OnPropertyChanged(nameof(IsQuarterly));
                    OnPropertyChanged(nameof(IsSemiAnnual));
                    OnPropertyChanged(nameof(IsAnnual));
                    OnPropertyChanged(nameof(FrequencySelection));
                    InitializeRecurringPaymentDates();

                    if (_frequencySelection == "Q" || _frequencySelection == "A" || _frequencySelection == "S")
                    {
                        IsRenewYearlyVisible = true;
                        RaisePropertyChanged(nameof(IsRenewYearlyVisible));
                    }
                    else
                    {
                        IsRenewYearlyVisible = false;
                        RaisePropertyChanged(nameof(IsRenewYearlyVisible));
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(GeneralInfoViewModel), nameof(FrequencySelection)));
                }
            }
        }

        /// <summary>
        /// The frequency codes: "M" monthly, "Q" quarterly, "S" semi-annual and "A" annual.
        /// </summary>
        public bool IsMonthly => FrequencySelection == "M";
        public bool IsQuarterly => FrequencySelection == "Q";
        public bool IsSemiAnnual => FrequencySelection == "S";
        public bool IsAnnual => FrequencySelection == "A";

        /// <summary>
        /// Starts non-null so IsRecurringValid can pass before any schedule is built.
        /// </summary>
        private RecurringPaymentDates recurringPaymentDates = new RecurringPaymentDates();
        public RecurringPaymentDates RecurringPaymentDates
        {
            get => recurringPaymentDates;
            set
            {
                if (Equals(recurringPaymentDates, value))
                {
                    return;
                }

                recurringPaymentDates = value;
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(RecurringPaymentDates));
            }
        }

        /// <summary>
        /// Shows fixed ACH autopay text that explains the ShowAutoPayMsg notice.
        /// </summary>
        public Command OnInfoTappedAlert => new Command(async () => await
            DialogService.ShowNotification("ACH Autopay",
                "You are currently registered for recurring automatic payment of your assessments by electronic debit (ACH). Please contact your management company to change the bank account information or to cancel.",
                StringResources.DialogOKButton));

        /// <summary>
        /// Chooses the balance date from the two response flags and the toggle. With both flags and
        /// the toggle on, and a configured look-ahead of 30 days, the date is now plus 30 days.
        /// With only future balances and the toggle off it is also now plus the look-ahead.
        /// Both-on-toggle-off, current-only and neither all give null. Any other mix, such as the
        /// toggle on without both flags, leaves FutureDate unchanged.
        /// </summary>
        private void SetFutureDate()
        {
            if (_paymentResponseModel.ShowCurrentBalance && _paymentResponseModel.ShowFutureBalance && BalanceToggle)
            {
                FutureDate = DateTime.Now.AddDays(ConfigService.ConfigDetails.AccountInformation.ShowAccountInformationDaysInFuture);
            }
            else if (_paymentResponseModel.ShowCurrentBalance && _paymentResponseModel.ShowFutureBalance && !BalanceToggle)
            {
                FutureDate = default;
            }
            else if (!_paymentResponseModel.ShowCurrentBalance && _paymentResponseModel.ShowFutureBalance && !BalanceToggle)
            {
                FutureDate = DateTime.Now.AddDays(ConfigService.ConfigDetails.AccountInformation.ShowAccountInformationDaysInFuture);
            }
            else if (_paymentResponseModel.ShowCurrentBalance && !_paymentResponseModel.ShowFutureBalance && !BalanceToggle)
            {
                FutureDate = default;
            }
            else if (!_paymentResponseModel.ShowCurrentBalance && !_paymentResponseModel.ShowFutureBalance && !BalanceToggle)
            {
                FutureDate = default;
            }
        }
        /// <summary>
        /// The bound entry point for "billing same as property". It sets the flag, then on the main
        /// thread checks the billing fields and turns the flag back off with an alert if something
        /// is missing.
        /// </summary>
        public bool SubBillingSameAsProperty
        {
            get => IsBillingSameAsProperty;
            set
            {
                if (SubBillingSameAsProperty == value)
                {
                    return;
                }

                IsBillingSameAsProperty = value;

                if (IsBillingSameAsProperty)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Because && binds tighter than ||, the last two clauses group as (flag on
                        // or empty state Id) and (phone invalid or empty). While the flag is still
                        // on, the state Id is never read.
                        if (!ValidatableBillingAddress.IsValid || IsIt.NullOrEmpty(ValidatableBillingAddress.Value)
                            || !ValidatableBillingCity.IsValid || IsIt.NullOrEmpty(ValidatableBillingCity.Value)
                            || !ValidatableBillingEmail.IsValid || IsIt.NullOrEmpty(ValidatableBillingEmail.Value)
                            || !ValidatableBillingName.IsValid || IsIt.NullOrEmpty(ValidatableBillingName.Value)
                            || !ValidatableBillingZip.IsValid || IsIt.NullOrEmpty(ValidatableBillingZip.Value)
                            || (IsBillingSameAsProperty || IsIt.NullOrEmpty(BillingStateModel.Id))
                            && (!ValidatableBillingPhone.IsValid || IsIt.NullOrEmpty(ValidatableBillingPhone.Value)))
                        {
                            await DialogService.ShowNotification(
                                StringResources.Alert,
                                "Missing Required Information",
                                StringResources.DialogOKButton);
                            // Reverting through IsBillingSameAsProperty raises
                            // SubBillingSameAsProperty again, so the checkbox updates after the
                            // alert.
                            IsBillingSameAsProperty = false;
                        }
                        else if (!ValidatableBillingPhone.IsValid || IsIt.NullOrEmpty(ValidatableBillingPhone.Value))
                        {
                            await DialogService.ShowNotification(
                                StringResources.Alert,
                                "Phone Number is Required",
                                StringResources.DialogOKButton);
                            IsBillingSameAsProperty = false;
                        }
                    });
                }

                // Raised at once, before the asynchronous check decides whether to revert.
                OnPropertyChanged(nameof(SubBillingSameAsProperty));
            }
        }

        #region Private Methods

        /// <summary>
        /// Runs in the background through TaskWrapper. It clears TotalPayment, picks FutureDate,
        /// fetches ledgers for that date and prepares each one for entry. It then publishes the new
        /// list and the summed balance. Failures are not caught here; only IsBusy is reset in
        /// finally.
        /// </summary>
        private void GetLedgers()
        {
            TaskWrapper.Run(async () =>
            {
                try
                {
                    IsBusy = true;
                    TotalPayment = FormatIt.ToCurrency(0);
                    SetFutureDate();
                    // Ledgers with Id -1 are excluded, which keeps the -1 "nothing selected" value
                    // of SelectedAccount distinct.
                    var items = (await _ledgerService.GetLedgers(FutureDate)).Where(item => item.Id != -1);
                    var total = decimal.Zero;
                    ObservableCollection<LedgerModel> ledgerlist =
                        new ObservableCollection<LedgerModel>();

                    foreach (var item in items)
                    {
                        total += item.Balance;
                        // Each ledger gets a fresh zero amount with a not-negative rule, so
                        // reloading after a toggle clears any amounts already typed.
                        item.Amount = new ValidatableObject<string>() { Value = FormatIt.ToCurrency(0) };
                        item.Amount.Validations.Add(new NotNegativeValidationRule());
                        // Balances are shown when either the current or the future balance area is
                        // visible.
                        if (DisplayCurrentBalanceVisibility || DisplayFutureAmountVisibility)
                        {
                            item.ShowBalance = true;
                        }

                        item.Recurring = !IsOneTimePayment;

                        // Subscribing before the ledger is published means any later edit to a
                        // ledger updates TotalPayment and submit enablement.
                        item.PropertyChanged += Ledger_PropertyChanged;
                        ledgerlist.Add(item);
                        // A ledger with RecurringOnlinePayment of 0 hides both balance options;
                        // nothing in this loop turns them back on.
                        if (item.RecurringOnlinePayment == 0)
                        {
                            ShowAssessmentOption = false;
                            ShowCurrentBalanceOption = false;
                        }
                    }

                    Ledgers = ledgerlist;

                    // A non-null date after MinValue fills the future balance label, otherwise the
                    // today label. For example, balances of 120.00 and -20.00 show 100.00.
                    if (FutureDate.HasValue && FutureDate.Value > DateTime.MinValue)
                    {
                        BalanceDueFutureDate = total.ToEnUsCurrencyFormat();
                    }
                    else
                    {
                        BalanceDueToday = total.ToEnUsCurrencyFormat();
                    }
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// Any property change on any ledger recomputes the total and re-evaluates submit, so the
        /// numbers follow each keystroke.
        /// </summary>
        private void Ledger_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            TotalPayment = FormatIt.ToCurrency(LedgerTotalPayment());
            RaisePropertyChanged(nameof(IsSubmitEnabled));
        }

        /// <summary>
        /// Sums the currency-parsed ledger amounts in the current culture, counting null or
        /// unparsable text as zero: "10", "abc" and "5.25" give 15.25. Ledgers must not be null
        /// when this is called.
        /// </summary>
        private decimal LedgerTotalPayment()
        {
            var total = decimal.Zero;

            foreach (var item in Ledgers)
            {
                if (item.Amount.Value != null)
                {
                    total += decimal.TryParse(item.Amount.Value, NumberStyles.Currency, null, out decimal itemValue) ? itemValue : decimal.Zero;
                }
            }

            return total;
        }

        private void InitializeRecurringPaymentDates()
        {
            // The earliest date comes from the configuration, or tomorrow when none is set, and is
            // then raised to at least now plus one day. A configured date in the past therefore
            // becomes tomorrow.
            var earliestRecurringPaymentDate = ConfigService.ConfigDetails?.RecurringPayment?.EarliestRecurringPaymentDate ?? DateTime.Now.AddDays(1);
            earliestRecurringPaymentDate = (earliestRecurringPaymentDate > DateTime.Now.AddDays(1)) ? earliestRecurringPaymentDate : DateTime.Now.AddDays(1);
            DateTime dateSelected = earliestRecurringPaymentDate;
            // The schedule starts on that date. The second date is three months later when the
            // selection is empty or "Q", and six months later for any other code; the third and
            // fourth dates are six and nine months out. AddMonths clamps to the month end, so a
            // start on the 31st plus three months can land on the 30th while Day stays 31.
            RecurringPaymentDates = new RecurringPaymentDates
            {
                Day = dateSelected.Day,
                PaymentDate1 = dateSelected.Date,
                PaymentDate2 = (!IsIt.NullOrEmpty(FrequencySelection) && !FrequencySelection.Equals("Q")) ? dateSelected.AddMonths(6).Date : dateSelected.AddMonths(3).Date,
                PaymentDate3 = dateSelected.AddMonths(6).Date,
                PaymentDate4 = dateSelected.AddMonths(9).Date
            };

            // Every schedule reset clears the renewal choice, so changing frequency means choosing
            // renewal again.
            IsRenewYearly = false;
        }

        /// <summary>
        /// Records the current field values as the clean baseline for GetIsDirty; it has to run
        /// after the fields are filled, or the form starts out dirty.
        /// </summary>
        private void InitializePristineState()
        {
            _paymentAmount = ValidatablePaymentAmount.Value.ToDouble();
            _billingName = ValidatableBillingName.Value;
            _billingAddress = ValidatableBillingAddress.Value;
            _billingCity = ValidatableBillingCity.Value;
            _billingZip = ValidatableBillingZip.Value;
            _billingEmail = ValidatableBillingEmail.Value;
            _billingPhone = ValidatableBillingPhone.Value;
        }

        /// <summary>
        /// Marks the amount as modified and attaches the rules and an OnEntryValidated handler to
        /// each of the seven fields. Zip, phone and email get a format rule plus a required rule,
        /// and the phone's required rule uses its own message. Any handler added here must also be
        /// removed in Destroy.
        /// </summary>
        private void InitializeViewModel()
        {
            ValidatablePaymentAmount.IsModified = true;

            ValidatablePaymentAmount.Validations
                .Add(new PaymentAmountValidationRule(this));
            ValidatablePaymentAmount.OnValidated += OnEntryValidated;

            ValidatableBillingName.Validations
                .Add(new RequiredStringValidationRule());
            ValidatableBillingName.OnValidated += OnEntryValidated;

            ValidatableBillingAddress.Validations
                .Add(new RequiredStringValidationRule());
            ValidatableBillingAddress.OnValidated += OnEntryValidated;

            ValidatableBillingCity.Validations
                .Add(new RequiredStringValidationRule());
            ValidatableBillingCity.OnValidated += OnEntryValidated;

            ValidatableBillingZip.Validations
                .Add(new ZipCodeValidationRule());
            ValidatableBillingZip.Validations
                .Add(new RequiredStringValidationRule());
            ValidatableBillingZip.OnValidated += OnEntryValidated;

            ValidatableBillingPhone.Validations
                .Add(new PhoneNumberValidationRule());
            ValidatableBillingPhone.Validations
                .Add(new RequiredStringValidationRule
                {
                    ValidationMessage = StringResources.TelephoneRequired
                });
            ValidatableBillingPhone.OnValidated += OnEntryValidated;

            ValidatableBillingEmail.Validations
                .Add(new EmailValidationRule());
            ValidatableBillingEmail.Validations
                .Add(new RequiredStringValidationRule());
            ValidatableBillingEmail.OnValidated += OnEntryValidated;
        }

        /// <summary>
        /// Shortens titles only on Android phones. Displays narrower than 1440 pixels allow 16
        /// characters and wider ones 18. A 20-character title on a 1080-pixel screen becomes its
        /// first 16 characters plus "...". Other platforms and idioms get the title unchanged.
        /// </summary>
        private string GetAdjustedPageTitle(string pageTitle)
        {
            if (DeviceInfo.Platform == DevicePlatform.Android && DeviceInfo.Idiom == DeviceIdiom.Phone)
            {
                DisplayInfo displayInfo = DeviceDisplay.MainDisplayInfo;
                int maxLength = displayInfo.Width < 1440 ? 16 : 18;

                if (!string.IsNullOrWhiteSpace(pageTitle) && pageTitle.Length > maxLength)
                {
                    return pageTitle.Substring(0, maxLength) + "...";
                }
            }

            return pageTitle;
        }

        #endregion Private Methods

        #region Fields
        /// <summary>
        /// The validatable objects below are created by field initializers, which run before the
        /// constructor body, so InitializeViewModel can attach rules to them.
        /// </summary>
        private string displayFutureDays;
        private string displayFutureDaysPlural;
        private bool _isBillingSameAsProperty;
        private StateModel billingStateModel;
        private ValidatableObject<string> validatablePaymentAmount = new ValidatableObject<string>();
        private ValidatableObject<string> validatableBillingName = new ValidatableObject<string>();
        private ValidatableObject<string> validatableBillingAddress = new ValidatableObject<string>();
        private ValidatableObject<string> validatableBillingCity = new ValidatableObject<string>();
        private ValidatableObject<string> validatableBillingZip = new ValidatableObject<string>();
        private ValidatableObject<string> validatableBillingEmail = new ValidatableObject<string>();
        private ValidatableObject<string> validatableBillingPhone = new ValidatableObject<string>();
        #endregion Fields
    }
}
