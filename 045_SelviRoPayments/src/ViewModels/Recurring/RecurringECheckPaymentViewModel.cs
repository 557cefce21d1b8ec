/*
 * Edits an existing recurring payment, mainly eCheck, for the current user. OnNavigatedTo takes
 * the RecurringPayment passed as "Payment", and InitializeValues loads its detail, decrypts the
 * bank and contact fields, fills the validatable billing fields and then clears their modified
 * flags. Every field's OnValidated event recomputes IsFormValid, and the two balance toggles
 * exclude each other and revalidate the amount. SaveRecurringPayment works out the fee, asks AI
 * customers paying by eCheck to accept an authorization text, then sends a RecurringPaymentRequest
 * and navigates up on success. Cancle and Delete confirm with the user before leaving or removing
 * the payment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelviRo.Config.Services;
using SelviRo.Core.Exceptions;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.Validation;
using SelviRo.Core.ViewModels;
using SelviRo.Payments.DTOs;
using SelviRo.Payments.Localization;
using SelviRo.Payments.Models;
using SelviRo.Payments.Services;
using SelviRo.Payments.Validation;
using SelviRo.Payments.ViewModels.Core;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels.Recurring
{
    // ReSharper disable once ClassTooBig
    public class RecurringECheckPaymentViewModel : ViewModelBase, IPaymentOptionsViewModel, IECheckRecurringPaymentViewModel, IPaymentsHeaderViewModel
    {
        #region Private properties

        /// <summary>
        /// Payment type string that selects the eCheck paths. The Show options, the authorization
        /// dialog and GetAuthorizationText all compare _payment.PaymentType with it, and fee quotes
        /// send it as the type, with any other stored type sent as "CreditCard".
        /// </summary>
        private const string PaymentEcheck = "eCheck";
        /// <summary>
        /// Provider id that, like a provider id of 0, lets a save consider the Payabli fee service;
        /// any other provider id skips that service.
        /// </summary>
        private const int PayabliPaymentProviderId = 131;

        /// <summary>
        /// Injected services: the recurring payment service loads, saves and deletes the plan, the
        /// payment service answers the AI-customer question and quotes the AI eCheck fee, and the
        /// Payabli service quotes Payabli fees.
        /// </summary>
        private readonly IPaymentService _paymentService;
        private readonly IRecurringPaymentService _recurringPaymentService;
        private readonly IPayabliService _payabliService;

        /// <summary>
        /// Backing flags for the two balance toggles; the public setters keep at most one of them
        /// true.
        /// </summary>
        private bool _payAssessmentBalance;
        private bool _payCurrentBalance;
        /// <summary>
        /// The payment passed in as "Payment" on forward navigation. Most methods read it without a
        /// null check, so they rely on OnNavigatedTo having stored it; only the
        /// ShowAssessmentOption and ShowCurrentBalanceOption getters test it for null.
        /// </summary>
        private RecurringPayment _payment;
        /// <summary>
        /// Display flags copied from the recurring payment view. The public getters combine them
        /// with payment type, subledger and amount conditions, so the stored value alone does not
        /// decide visibility.
        /// </summary>
        private bool _showAssessmentOption;
        private bool _showCurrentBalanceOption;
        /// <summary>
        /// Loaded amount with negatives raised to zero, used only to fill PaymentAmount.
        /// </summary>
        private decimal _useThisPaymentAmount;
        /// <summary>
        /// Customer id from the recurring payment view, passed to the Payabli fee request at save
        /// time.
        /// </summary>
        private string _customerId;
        private bool _assessmentHelpOption;
        private bool _balanceHelpOption;
        private bool _showAssessmentToggle;
        private bool _showAutoPayMsg;
        private string _authorizationText;
        private string _bankAccountNumber;
        private string _routingNumber;
        private bool _isAiCustomer;
        /// <summary>
        /// Set when the user opens the frequency editor; IsModified treats it as a pending change.
        /// </summary>
        private bool _radioButtonChecked;
        private List<StateModel> _billingStates;
        private RecurringPaymentDetail _paymentDetail;
        private StateModel _billingState;
        private string _maskedBankAccountNumber;
        private string _paymentTypeText;
        private string _paymentTypeTitle;
        private string _subledgerDescription;
        /// <summary>
        /// Starts true, so the form counts as valid until the first validation event recomputes it.
        /// </summary>
        private bool _isFormValid = true;
        /// <summary>
        /// Both are read from AppCache once, when the view model is created, so later cache changes
        /// are not seen here, unlike the Header properties below, which read the cache on every
        /// get.
        /// </summary>
        private string _accountNumber = AppCache.CurrentUser.AccountNumber;
        private string _propertyAddress = AppCache.CurrentUserVerificationDTO.DisplayPropertyAddress;
        private ValidatableObject<string> _billingAddress = new ValidatableObject<string>();
        private ValidatableObject<string> _billingCity = new ValidatableObject<string>();
        private ValidatableObject<string> _billingEmail = new ValidatableObject<string>();
        /// <summary>
        /// Phone uses the ValidatablePhoneNumber subtype; at save its value is unmasked with
        /// GetUnmaskedPhoneNumber before it is encrypted.
        /// </summary>
        private ValidatableObject<string> _billingPhone = new ValidatablePhoneNumber();
        private ValidatableObject<string> _billingZip = new ValidatableObject<string>();

        #endregion

        #region Public properties

        /// <summary>
        /// Entered amount as text. Its rule receives this view model, and both balance setters call
        /// Validate on it, so its validity is checked again whenever a toggle changes, even if the
        /// text does not.
        /// </summary>
        public ValidatableObject<string> PaymentAmount { get; } =
            new ValidatableObject<string>();

        /// <summary>
        /// Services are stored first. PaymentDetail then gets an empty record, so getters that read
        /// it have an object until InitializeValues replaces it with the loaded one. Last,
        /// InitializeValidations attaches the rules and handlers.
        /// </summary>
        public RecurringECheckPaymentViewModel(IRecurringPaymentService recurringPaymentService,
            IPaymentService paymentService,
            IPayabliService payabliService,
            IConfigService configService) : base(configService)
        {
            _recurringPaymentService = recurringPaymentService;
            _paymentService = paymentService;
            _payabliService = payabliService;
            PaymentDetail = new RecurringPaymentDetail();
            Title = PaymentStringResources.Payments_EditRecurringPaymentTitle;

            InitializeValidations();
        }

        /// <summary>
        /// Read from AppCache on every get, so the header follows the current user.
        /// </summary>
        public string HeaderPropertyAddress => AppCache.CurrentUser.PropertyAddress1;

        public string HeaderAccountNumber => AppCache.CurrentUser.AccountNumber;

        /// <summary>
        /// A new Command is built on each get. Its action is queued on the main thread, awaits the
        /// page name and navigates there, and IsBusy is reset in finally even when navigation
        /// throws. The command's own action returns as soon as the work is queued.
        /// </summary>
        public ICommand OnAddAccountTapped
        {
            get
            {
                return new Command(() =>
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            IsBusy = true;
                            await NavigationService.NavigateAsync(await GetAddAccountPageName());
                        }
                        finally
                        {
                            IsBusy = false;
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Whether the assessment help button shows; set from the configured
        /// AssessmentBalanceMessage.ShowHelpText during load.
        /// </summary>
        public bool ShowAssementHelpOption
        {
            get => _assessmentHelpOption;
            set
            {
                if (_assessmentHelpOption == value)
                {
                    return;
                }

                _assessmentHelpOption = value;
                OnPropertyChanged();
            }
        }

        public bool ShowBalanceHelpOption
        {
            get => _balanceHelpOption;
            set
            {
                if (_balanceHelpOption == value)
                {
                    return;
                }

                _balanceHelpOption = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True only while neither balance toggle is on, that is, while a fixed amount is being
        /// entered; both toggle setters raise it.
        /// </summary>
        public bool IsPaymentEnabled => !PayAssessmentBalance && !PayCurrentBalance;

        /// <summary>
        /// Visible only when a payment is loaded, its type is eCheck, the view allowed it, the plan
        /// has assessments, subledger recurring payment is not turned off and the amount is zero.
        /// The private setter stores just the view flag, so changes to the other inputs must be
        /// raised elsewhere, as ShowAssessmentToggle and PaymentDetail do.
        /// </summary>
        public bool ShowAssessmentOption
        {
            get => _payment != null && _payment.PaymentType == PaymentEcheck && _showAssessmentOption &&
                   ShowAssessmentToggle &&
                   !PaymentDetail.HasSubLedgerRecurringPaymentTurnedOff && IsNotFlatAmount;
            private set
            {
                if (value == _showAssessmentOption)
                {
                    return;
                }

                _showAssessmentOption = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same checks as ShowAssessmentOption except the assessment toggle, which applies only to
        /// the assessment option.
        /// </summary>
        public bool ShowCurrentBalanceOption
        {
            get => _payment != null && _payment.PaymentType == PaymentEcheck && _showCurrentBalanceOption &&
                   !PaymentDetail.HasSubLedgerRecurringPaymentTurnedOff && IsNotFlatAmount;
            private set
            {
                if (value == _showCurrentBalanceOption)
                {
                    return;
                }

                _showCurrentBalanceOption = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// True when GetDecimalAmount yields exactly zero, so a plan with a fixed amount hides both
        /// balance options.
        /// </summary>
        public bool IsNotFlatAmount => GetDecimalAmount(PaymentAmount.Value) == decimal.Zero;

        /// <summary>
        /// Shows a fixed ACH autopay notice with an OK button; a new Command is built on each get.
        /// </summary>
        public Command OnInfoTappedAlert
        {
            get => new Command(async () =>
            {
                await DialogService.ShowNotification("ACH Autopay",
                    "You are currently registered for recurring automatic payment of your assessments by electronic debit (ACH). Please contact your management company to change the bank account information or to cancel.",
                    StringResources.DialogOKButton, null);
            });
        }

        /// <summary>
        /// Tints the CircleInfo image with a fixed color each time it is read, then returns it.
        /// </summary>
        public ImageSource InfoImageSource
        {
            get
            {
                var image = ImageSources.CircleInfo;
                image.Color = Color.FromHex("#016297");

                return image;
            }
        }
        
        
        /// <summary>
        /// Also raises ShowAssessmentOption because that getter includes this flag; loaded from
        /// PaymentDetail.HasAssessments.
        /// </summary>
        public bool ShowAssessmentToggle
        {
            get => _showAssessmentToggle;
            set
            {
                if (_showAssessmentToggle == value)
                {
                    return;
                }

                _showAssessmentToggle = value;
                OnPropertyChanged(nameof(ShowAssessmentOption));
                OnPropertyChanged(nameof(ShowAssessmentToggle));
            }
        }

        /// <summary>
        /// Mirrors PaymentDetail.ShowACHActiveFlag after load.
        /// </summary>
        public bool ShowAutoPayMsg
        {
            get => _showAutoPayMsg;
            set
            {
                if (_showAutoPayMsg == value)
                {
                    return;
                }

                _showAutoPayMsg = value;
                OnPropertyChanged(nameof(ShowAutoPayMsg));
            }
        }

        /// <summary>
        /// Built right before the authorization dialog in the AI eCheck save path and shown as its
        /// message.
        /// </summary>
        private string AuthorizationText
        {
            get => _authorizationText;
            set
            {
                if (string.Equals(_authorizationText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _authorizationText = value;
                OnPropertyChanged(nameof(AuthorizationText));
            }
        }

        /// <summary>
        /// Decrypted during load; its last four characters become MaskedBankAccountNumber.
        /// </summary>
        private string BankAccountNumber
        {
            get => _bankAccountNumber;
            set
            {
                if (string.Equals(_bankAccountNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _bankAccountNumber = value;
                OnPropertyChanged(nameof(BankAccountNumber));
            }
        }

        /// <summary>
        /// Decrypted during load and placed in the authorization text.
        /// </summary>
        private string RoutingNumber
        {
            get => _routingNumber;
            set
            {
                if (string.Equals(_routingNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _routingNumber = value;
                OnPropertyChanged(nameof(RoutingNumber));
            }
        }

        /// <summary>
        /// Loaded from the payment service; together with an eCheck payment type it sends saves
        /// through the authorization dialog path.
        /// </summary>
        public bool IsAiCustomer
        {
            get => _isAiCustomer;
            set
            {
                if (_isAiCustomer == value)
                {
                    return;
                }

                _isAiCustomer = value;
                OnPropertyChanged(nameof(IsAiCustomer));
            }
        }

        /// <summary>
        /// Recomputed by OnValidated from all six validatable fields and the state name, and bound
        /// to the view.
        /// </summary>
        public bool IsFormValid
        {
            get => _isFormValid;
            set
            {
                if (_isFormValid == value)
                {
                    return;
                }

                _isFormValid = value;
                OnPropertyChanged(nameof(IsFormValid));
            }
        }

        /// <summary>
        /// Stays true once EditFrequency sets it; nothing in this class sets it back to false.
        /// </summary>
        public bool RadioButtonChecked
        {
            get => _radioButtonChecked;
            set
            {
                if (_radioButtonChecked == value)
                {
                    return;
                }

                _radioButtonChecked = value;
                OnPropertyChanged(nameof(RadioButtonChecked));
            }
        }

        /// <summary>
        /// State list from ConfigService; BillingState is matched against it by Name.
        /// </summary>
        public List<StateModel> BillingStates
        {
            get => _billingStates;
            set
            {
                if (Equals(_billingStates, value))
                {
                    return;
                }

                _billingStates = value;
                OnPropertyChanged(nameof(BillingStates));
            }
        }

        /// <summary>
        /// Also raises both Show option properties, because their getters read
        /// HasSubLedgerRecurringPaymentTurnedOff from this record.
        /// </summary>
        public RecurringPaymentDetail PaymentDetail
        {
            get => _paymentDetail;
            set
            {
                if (Equals(_paymentDetail, value))
                {
                    return;
                }

                _paymentDetail = value;
                OnPropertyChanged(nameof(ShowAssessmentOption));
                OnPropertyChanged(nameof(ShowCurrentBalanceOption));
                OnPropertyChanged(nameof(PaymentDetail));
            }
        }

        /// <summary>
        /// Taken from BillingStates by an exact Name match with PaymentDetail.BillingState, so it
        /// stays null when no entry matches. GetIsFormValid, IsModified and both save requests read
        /// its Name, so a state must be set by then.
        /// </summary>
        public StateModel BillingState
        {
            get => _billingState;
            set
            {
                if (Equals(_billingState, value))
                {
                    return;
                }

                _billingState = value;
                OnPropertyChanged(nameof(BillingState));
            }
        }

        public string AccountNumber
        {
            get => _accountNumber;
            set
            {
                if (string.Equals(_accountNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _accountNumber = value;
                OnPropertyChanged(nameof(AccountNumber));
            }
        }

        /// <summary>
        /// Last four characters of the decrypted bank account number, e.g. "123456789" gives
        /// "6789"; values that are null, empty or shorter than four characters are kept as they
        /// are. Used in the authorization text.
        /// </summary>
        private string MaskedBankAccountNumber
        {
            get => _maskedBankAccountNumber;
            set
            {
                if (string.Equals(_maskedBankAccountNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _maskedBankAccountNumber = value;
                OnPropertyChanged(nameof(MaskedBankAccountNumber));
            }
        }

        /// <summary>
        /// Frequency label with " Payment" appended, e.g. "Quarterly Payment"; also passed to the
        /// frequency editor as "FrequencyText".
        /// </summary>
        public string PaymentTypeText
        {
            get => _paymentTypeText;
            set
            {
                if (string.Equals(_paymentTypeText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _paymentTypeText = value;
                OnPropertyChanged(nameof(PaymentTypeText));
            }
        }

        /// <summary>
        /// Upper-case heading built from the frequency, e.g. "MODIFY - QUARTERLY PAYMENT".
        /// </summary>
        public string PaymentTypeTitle
        {
            get => _paymentTypeTitle;
            set
            {
                if (string.Equals(_paymentTypeTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                _paymentTypeTitle = value;
                OnPropertyChanged(nameof(PaymentTypeTitle));
            }
        }

        /// <summary>
        /// "Applied to: " followed by the payment's subledger description.
        /// </summary>
        public string SubledgerDescription
        {
            get => _subledgerDescription;
            set
            {
                if (string.Equals(_subledgerDescription, value, StringComparison.Ordinal))
                {
                    return;
                }

                _subledgerDescription = value;
                OnPropertyChanged(nameof(SubledgerDescription));
            }
        }
        
        /// <summary>
        /// Sent as BillingAddress1 in save requests, while the editable BillingAddress goes in the
        /// request's BillingAddress.
        /// </summary>
        public string PropertyAddress
        {
            get => _propertyAddress;
            set
            {
                if (string.Equals(_propertyAddress, value, StringComparison.Ordinal))
                {
                    return;
                }

                _propertyAddress = value;
                OnPropertyChanged(nameof(PropertyAddress));
            }
        }

        /// <summary>
        /// The five billing fields below are filled from PaymentDetail during load, validated by
        /// the rules added in InitializeValidations and copied back into PaymentDetail when a save
        /// is sent.
        /// </summary>
        public ValidatableObject<string> BillingAddress
        {
            get => _billingAddress;
            set
            {
                if (Equals(_billingAddress, value))
                {
                    return;
                }

                _billingAddress = value;
                OnPropertyChanged(nameof(BillingAddress));
            }
        }

        public ValidatableObject<string> BillingCity
        {
            get => _billingCity;
            set
            {
                if (Equals(_billingCity, value))
                {
                    return;
                }

                _billingCity = value;
                OnPropertyChanged(nameof(BillingCity));
            }
        }

        public ValidatableObject<string> BillingEmail
        {
            get => _billingEmail;
            set
            {
                if (Equals(_billingEmail, value))
                {
                    return;
                }

                _billingEmail = value;
                OnPropertyChanged(nameof(BillingEmail));
            }
        }

        public ValidatableObject<string> BillingPhone
        {
            get => _billingPhone;
            set
            {
                if (Equals(_billingPhone, value))
                {
                    return;
                }

                _billingPhone = value;
                OnPropertyChanged(nameof(BillingPhone));
            }
        }

        public ValidatableObject<string> BillingZip
        {
            get => _billingZip;
            set
            {
                if (Equals(_billingZip, value))
                {
                    return;
                }

                _billingZip = value;
                OnPropertyChanged(nameof(BillingZip));
            }
        }
        
        /// <summary>
        /// Assessment balance toggle. Turning it on switches the current balance toggle off; the
        /// amount is then revalidated and the dependent properties are raised.
        /// </summary>
        public bool PayAssessmentBalance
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

                // Exclusion trace: with current balance on, setting this to true sets
                // PayCurrentBalance to false. That nested setter sees its own flag now false and
                // does not touch this one back, so the recursion stops after one step.
                if (_payAssessmentBalance && PayCurrentBalance)
                {
                    PayCurrentBalance = false;
                }

                // Revalidated on every change so that OnValidated recomputes IsFormValid with the
                // new toggle state.
                PaymentAmount.Validate();

                RaisePropertyChanged();
                RaisePropertyChanged(nameof(IsPaymentEnabled));
                RaisePropertyChanged(nameof(PayCurrentBalance));
                RaisePropertyChanged(nameof(PaymentAmount));
                RaisePropertyChanged(nameof(IsFormValid));
            }
        }

        /// <summary>
        /// Mirror of PayAssessmentBalance. Turning it on clears the assessment toggle with the same
        /// one-step recursion, then revalidates the amount.
        /// </summary>
        public bool PayCurrentBalance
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

                if (_payCurrentBalance && PayAssessmentBalance)
                {
                    PayAssessmentBalance = false;
                }

                PaymentAmount.Validate();

                RaisePropertyChanged();
                RaisePropertyChanged(nameof(IsPaymentEnabled));
                RaisePropertyChanged(nameof(PayAssessmentBalance));
                RaisePropertyChanged(nameof(PaymentAmount));
                RaisePropertyChanged(nameof(IsFormValid));
            }
        }

        /// <summary>
        /// Title and help text come from the configured AssessmentBalanceMessage;
        /// OnBalanceInfoTapped does the same with CurrentBalanceMessage.
        /// </summary>
        public Command OnInfoTapped
        {
            get => new Command(async () =>
            {
                await DialogService.ShowNotification(ConfigService.ConfigDetails.AssessmentBalanceMessage.Title,
                    ConfigService.ConfigDetails.AssessmentBalanceMessage.HelpText,
                    StringResources.DialogOKButton, null);
            });
        }

        public Command OnBalanceInfoTapped
        {
            get => new Command(async () =>
            {
                await DialogService.ShowNotification(ConfigService.ConfigDetails.CurrentBalanceMessage.Title,
                    ConfigService.ConfigDetails.CurrentBalanceMessage.HelpText,
                    StringResources.DialogOKButton, null);
            });
        }

        /// <summary>
        /// Flips the toggle through its setter, so exclusion and revalidation happen as if the
        /// property had been set directly.
        /// </summary>
        public Command PayAssessmentBalanceTapped
        {
            get => new Command(() =>
            {
                PayAssessmentBalance = !PayAssessmentBalance;
            });
        }

        public Command PayCurrentBalanceTapped
        {
            get => new Command(() =>
            {
                PayCurrentBalance = !PayCurrentBalance;
            });
        }

        /// <summary>
        /// SaveCommand
        /// </summary>
        public Command SaveCommand
        {
            // A new Command is created on every get. It awaits SaveRecurringPayment, which handles
            // its own errors.
            get
            {
                return new Command(async () =>
                {
                    await SaveRecurringPayment();
                });
            }
        }

        /// <summary>
        /// Cancel
        /// </summary>
        public Command CancelCommand
        {
            // Runs the same Cancle flow that the back button uses through GoBackButtonPressed.
            get
            {
                return new Command(async () =>
                {
                    await Cancle();
                });
            }
        }

        /// <summary>
        /// Command for deleting a current recurring payment
        /// </summary>
        public Command DeleteCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await Delete();
                });
            }
        }

        /// <summary>
        /// EditFrequencyCommand
        /// </summary>
        public Command EditFrequencyCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await EditFrequency();
                });
            }
        }

        /// <summary>
        /// Runs on both forward and back navigation. Only non-back arrivals store the payment and
        /// start loading, so returning from the frequency editor keeps the edits in place. Loading
        /// is queued on the main thread and not awaited, so base.OnNavigatedTo runs before the data
        /// arrives.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                if (parameters.GetNavigationMode() != NavigationMode.Back)
                {
                    // Stored before loading starts because InitializeValues reads its PaymentID,
                    // FrequencyText and SubledgerDescription.
                    _payment = parameters.GetValue<RecurringPayment>("Payment");
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            IsBusy = true;
                            await InitializeValues();
                        }
                        catch (Exception ex)
                        {
                            // Errors from InitializeValues that it does not catch itself are
                            // reported here, and IsBusy is still reset in finally.
                            ExceptionHandlingSvc.HandleException(ex,
                                GetExceptionSource(nameof(RecurringPaymentsViewModel), nameof(OnNavigatedTo)), true);
                        }
                        finally
                        {
                            IsBusy = false;
                        }
                    });
                }
                
                // Runs on every arrival, including back navigation, independent of the load.
                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,
                    GetExceptionSource(nameof(RecurringPaymentsViewModel), nameof(OnNavigatedTo)), true);
            }
        }

        /// <summary>
        /// Returns Cancle's result: true after navigating back, false when the user stays or an
        /// error occurs.
        /// </summary>
        public override async Task<bool> GoBackButtonPressed()
        {
            return await Cancle();
        }

        /// <summary>
        /// Detaches OnValidated from each validatable field it was attached to in
        /// InitializeValidations, before the base cleanup.
        /// </summary>
        public override void Destroy()
        {
            try
            {
                PaymentAmount.OnValidated -= OnValidated;
                BillingAddress.OnValidated -= OnValidated;
                BillingCity.OnValidated -= OnValidated;
                BillingZip.OnValidated -= OnValidated;
                BillingPhone.OnValidated -= OnValidated;
                BillingEmail.OnValidated -= OnValidated;
                
                base.Destroy();
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e,
                    GetExceptionSource(nameof(RecurringECheckPaymentViewModel), nameof(Destroy)), true);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Setup form validations
        /// </summary>
        private void InitializeValidations()
        {
            // PaymentAmount is flagged as modified here. InitializeValues clears every IsModified
            // flag after loading, so only later user edits count in IsModified.
            PaymentAmount.IsModified = true;
            // The amount rule receives this view model as its argument.
            PaymentAmount.Validations.Add(new PaymentAmountValidationRule(this));

            PaymentAmount.OnValidated += OnValidated;
            // Every billing field is required; zip, phone and email also get a format rule, and
            // each field fires OnValidated after it validates.
            BillingAddress.Validations.Add(new RequiredStringValidationRule());
            BillingAddress.OnValidated += OnValidated;
            BillingCity.Validations.Add(new RequiredStringValidationRule());
            BillingCity.OnValidated += OnValidated;
            BillingZip.Validations.Add(new RequiredStringValidationRule());
            BillingZip.Validations.Add(new ZipCodeValidationRule());
            BillingZip.OnValidated += OnValidated;
            BillingPhone.Validations.Add(new RequiredStringValidationRule());
            BillingPhone.Validations.Add(new PhoneNumberValidationRule());
            BillingPhone.OnValidated += OnValidated;
            BillingEmail.Validations.Add(new RequiredStringValidationRule());
            BillingEmail.Validations.Add(new EmailValidationRule());
            BillingEmail.OnValidated += OnValidated;
        }

        /// <summary>
        /// On validated
        /// </summary>
        /// <param name="eventArgs"></param>
        private void OnValidated(EventArgs eventArgs)
        {
            // Recomputes validity from all fields, whichever one fired. The extra
            // RaisePropertyChanged sends a change notice even when the setter saw no change and
            // stayed silent.
            try
            {
                IsFormValid = GetIsFormValid();
                RaisePropertyChanged(nameof(IsFormValid));
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e,
                    GetExceptionSource(nameof(RecurringECheckPaymentViewModel), nameof(OnValidated)), true);
            }
        }

        /// <summary>
        /// Builds a Payabli fee quote for the recurring plan. The amount carries "-1" when
        /// PaymentDetail has current balance checked, otherwise "-2" for assessment balance,
        /// otherwise the stored amount in invariant culture (125.5 gives "125.5"). Current balance
        /// is tested first, so it wins if both flags are set.
        /// </summary>
        private async Task<ConvenienceFeeResponseModel> CalculatePayabliFee(string customerId, string paymentType)
        {
            // Read from PaymentDetail, which the save sets from the entered amount just before
            // calling.
            var paymentAmount = Convert.ToDecimal(PaymentDetail.PaymentAmount);
            var fee = new ConvenienceFeeResponseModel();
            var feeRequest = new Models.Payabli.FeeRequest
            {
                CustomerId = customerId,
                PropertyId = AppCache.CurrentUserVerificationDTO.PropertyID,
                PaymentFrequency = "Recurring",
                PaymentType = paymentType,
                PaymentAmount = PaymentDetail.PayCurrentBalanceCheckBoxChecked ? "-1" :
                    PaymentDetail.PayAssessmentBalanceCheckBoxChecked ? "-2" :
                    paymentAmount.ToString(CultureInfo.InvariantCulture)
            };

            // Created up front so the catch block can read Errors even when the Fee call itself
            // throws.
            var response = new Models.Payabli.FeeResponse();
            try
            {
                response = await _payabliService.Fee(feeRequest);
                // Only a status of "1" is accepted. Any other status throws, so the handler can
                // show the first server error before the failure is passed on to the caller.
                if (response.Status == "1")
                {
                    // On success the fee and fee setup id are converted and returned to the save,
                    // which writes both onto PaymentDetail.
                    fee.ConvenienceFee = Convert.ToDecimal(response.Fee);
                    fee.FeeSetupId = Convert.ToInt32(response.FeeSetupId);
                }
                else
                {
                    throw new ApplicationException();
                }
            }
            catch (Exception e)
            {
                // Failures are reported and then rethrown, so the save does not go on without a
                // valid fee.
                ExceptionHandlingSvc.HandleException(e,
                    GetExceptionSource(nameof(RecurringPayabliViewModel), nameof(CalculatePayabliFee)), true,
                    null, IsIt.NullOrEmpty(response.Errors) ? null : response.Errors.First(), true);
                throw;
            }

            return fee;
        }


        /// <summary>
        /// Initialize form controls with data
        /// </summary>
        private async Task InitializeValues()
        {
            // Loads the plan and fills the form. Only ValidationException is caught in the first
            // block, where the user sees the message and is sent back; other errors propagate to
            // the handler in OnNavigatedTo.
            try
            {
                PaymentDetail = await _recurringPaymentService.GetRecurringPaymentByID(_payment.PaymentID);
                ShowAutoPayMsg = PaymentDetail.ShowACHActiveFlag;
                ShowAssessmentToggle = PaymentDetail.HasAssessments;
                ShowAssementHelpOption = ConfigService.ConfigDetails.AssessmentBalanceMessage.ShowHelpText;
                ShowBalanceHelpOption = ConfigService.ConfigDetails.CurrentBalanceMessage.ShowHelpText;
            }
            catch (ValidationException exception)
            {
                // The exception's own message is shown, then the page navigates back.
                await DialogService.ShowErrorMessage(exception.Message);
                await NavigationService.GoBackAsync();
            }
            

            // The AI-customer flag and the state list load before BillingState is matched below.
            IsAiCustomer = await _paymentService.GetIsAiCustomer();

            BillingStates = await ConfigService.GetStates();

            // The recurring payment view supplies the customer id for Payabli fees, the eCheck fee
            // switch and the two balance option flags.
            var paymentView = await _recurringPaymentService.GetRecurringPaymentView();
            _customerId = paymentView.CustomerId;
            // Starts from the fee already on the plan; when eCheck fees are turned off for
            // recurring payments, the fee is zero instead.
            var fee = new ConvenienceFeeResponseModel
            {
                ConvenienceFee = PaymentDetail.ExistingFee
            };
            if (paymentView.IsECheckFeeTurnOffForRecurPayMent)
            {
                fee.ConvenienceFee = 0;
            }

            // Bank and contact fields arrive encrypted and are decrypted for display; the save
            // encrypts phone and email again from the form fields.
            RoutingNumber = EncryptionService.Decrypt(PaymentDetail.BankRoutingNumber);
            BankAccountNumber = EncryptionService.Decrypt(PaymentDetail.BankAccountNumber);
            // Null when the stored state name is not in BillingStates.
            BillingState = BillingStates.FirstOrDefault(x => x.Name == PaymentDetail.BillingState);
            MaskedBankAccountNumber = string.IsNullOrEmpty(BankAccountNumber) || BankAccountNumber.Length < 4
                ? BankAccountNumber
                : BankAccountNumber.Substring(BankAccountNumber.Length - 4);
            // Decrypted in place, so PaymentDetail now holds plain phone and email values.
            PaymentDetail.PhoneNumber = EncryptionService.Decrypt(PaymentDetail.PhoneNumber);
            PaymentDetail.BillingEmail = EncryptionService.Decrypt(PaymentDetail.BillingEmail);
            // fee is always assigned above, so this takes the loaded fee, or zero when eCheck fees
            // are turned off.
            PaymentDetail.Fee = fee?.ConvenienceFee ?? decimal.Zero;
            // Label and title trace: "Quarterly" gives "Quarterly Payment" and "MODIFY - QUARTERLY
            // PAYMENT". Any text containing "semi", in any case, is shown as "SEMI-ANNUAL" instead
            // of its own upper-cased form.
            PaymentTypeText = $"{_payment.FrequencyText} Payment";
            SubledgerDescription = $"Applied to: {_payment.SubledgerDescription}";
            var frequencyText = _payment.FrequencyText.ToLowerInvariant().Contains("semi") 
                ? "SEMI-ANNUAL"
                : _payment.FrequencyText.ToUpperInvariant();

            PaymentTypeTitle = $"MODIFY - {frequencyText} PAYMENT";
            BillingAddress.Value = PaymentDetail.BillingAddress;
            BillingCity.Value = PaymentDetail.BillingCity;
            BillingZip.Value = PaymentDetail.Zip;
            BillingPhone.Value = PaymentDetail.PhoneNumber;
            BillingEmail.Value = PaymentDetail.BillingEmail;
            // Negative stored amounts become 0. With the "#,###.00" pattern, 1234.5 shows as
            // "1,234.50" and 0 shows as ".00", because the "#" digits drop a zero integer part.
            _useThisPaymentAmount = PaymentDetail.PaymentAmount < 0 ? 0 : PaymentDetail.PaymentAmount;
            PaymentAmount.Value = $"{_useThisPaymentAmount:#,###.00}";
            // The Show setters store only the view flags. The toggles are then set in order, so if
            // the record has both check boxes on, setting PayCurrentBalance second clears
            // PayAssessmentBalance and current balance wins.
            ShowAssessmentOption = paymentView.ShowPayAssessmentBalanceCheckBox;
            ShowCurrentBalanceOption = paymentView.ShowPayCurrentBalanceCheckBox;
            PayAssessmentBalance = PaymentDetail.PayAssessmentBalanceCheckBoxChecked;
            PayCurrentBalance = PaymentDetail.PayCurrentBalanceCheckBoxChecked;

            // Cleared last so that values filled during load do not count as user edits when
            // Cancle decides whether to prompt.
            BillingAddress.IsModified = false;
            BillingCity.IsModified = false;
            BillingZip.IsModified = false;
            BillingPhone.IsModified = false;
            BillingEmail.IsModified = false;
            PaymentAmount.IsModified = false;
        }

        /// <summary>
        /// Save ECheck payment
        /// </summary>
        private async Task SaveRecurringPayment()
        {
            // Saves the edited plan. AI customers paying by eCheck get a fee quote and must accept
            // an authorization dialog; every other case computes the fee and saves straight away.
            // Any exception, including a failed Payabli quote, is reported by the catch below, and
            // IsBusy is reset in finally.
            try
            {
                IsBusy = true;
                // Stored on PaymentDetail first, because both fee calls below read the amount from
                // there.
                PaymentDetail.PaymentAmount = GetDecimalAmount(PaymentAmount.Value);
                // Only "eCheck" is passed through; every other type is quoted as "CreditCard".
                var paymentType = _payment.PaymentType == PaymentEcheck ? PaymentEcheck : "CreditCard";
                if (IsAiCustomer && _payment.PaymentType == PaymentEcheck)
                {
                    bool isPayabli = false;
                    // Provider id 131 or 0, with IsRevopay false and Payabli enabled, quotes
                    // through Payabli and records the fee setup id. Every other combination here
                    // asks the payment service for the AI eCheck fee on the amount converted to
                    // double.
                    if (_payment.PaymentProviderID == PayabliPaymentProviderId || _payment.PaymentProviderID == 0)
                    {
                        if (!_payment.IsRevopay && _payment.IsPayabliEnabled)
                        {
                            isPayabli = true;
                            ConvenienceFeeResponseModel fee =
                                await CalculatePayabliFee(_customerId, paymentType);
                            PaymentDetail.Fee = fee.ConvenienceFee;
                            PaymentDetail.FeeSetupId = fee.FeeSetupId;
                        }
                        else
                        {
                            ConvenienceFeeResponseDTO feeDTO =
                                await _paymentService.GetRecurringAiECheckFee(Convert.ToDouble(PaymentDetail.PaymentAmount));
                            PaymentDetail.Fee = feeDTO.ConvenienceFee;
                        }
                    }
                    else
                    {
                        ConvenienceFeeResponseDTO feeDTO =
                            await _paymentService.GetRecurringAiECheckFee(Convert.ToDouble(PaymentDetail.PaymentAmount));
                        PaymentDetail.Fee = feeDTO.ConvenienceFee;
                    }
                    
                    // Total shown in the authorization text: a fixed resource phrase when a
                    // balance toggle is on, otherwise amount plus fee, e.g. 100 and 2.5 give
                    // 102.5, formatted by ToEnUsCurrencyFormat.
                    var totalAmount = PayAssessmentBalance
                        ? PaymentStringResources.Payments_PayAssessmentFormattedTotalAmount
                        : PayCurrentBalance
                            ? PaymentStringResources.Payments_PayCurrentBalanceFormattedTotalAmount
                            : (PaymentDetail.PaymentAmount + PaymentDetail.Fee).ToEnUsCurrencyFormat();

                    // Clear payment fee before the dialog opens.
                    if (PaymentDetail.IsECheckFeeTurnOffForRecurPayMent)
                    {
                        PaymentDetail.ExistingFee = 0;
                    }
                    // Today's short date, the total and the formatted fee fill the
                    // frequency-specific template.
                    AuthorizationText = GetAuthorizationText(DateTime.Now.ToShortDateString(), totalAmount,
                        PaymentDetail.Fee.ToEnUsCurrencyFormat());

                    // Declining leaves the plan unchanged and shows nothing more; only OK builds
                    // and sends the request.
                    if (await DialogService.ShowMessage(PaymentStringResources.Payments_FinalizeAuthorization,
                        AuthorizationText, StringResources.DialogOKButton, StringResources.Cancel))
                    {
                        //Call Update API
                        var paymentRequest = new RecurringPaymentRequest
                        {
                            PaymentID = _payment.PaymentID,
                            AccountType = null,
                            PayAssessmentBalanceCheckBoxChecked = PayAssessmentBalance,
                            PayCurrentBalanceCheckBoxChecked = PayCurrentBalance,
                            Amount = (PaymentAmount.Value.ToDecimal() + PaymentDetail.Fee).ToString(
                                CultureInfo.InvariantCulture),
                            BillingAddress = BillingAddress.Value,
                            BillingAddress1 = PropertyAddress,
                            City = BillingCity.Value,
                            Zip = BillingZip.Value.Replace("-", ""),
                            Fee = PaymentDetail.Fee.ToString(CultureInfo.InvariantCulture),
                            FeeSetupId = PaymentDetail.FeeSetupId,
                            FirstName = PaymentDetail.FirstName,
                            Frequency = PaymentDetail.Frequency,
                            IPAddress = AppCache.CurrentUser.IPAddress,
                            LastName = PaymentDetail.LastName,
                            Phone = EncryptionService.Encrypt(BillingPhone.Value.GetUnmaskedPhoneNumber()),
                            Email = EncryptionService.Encrypt(BillingEmail.Value),
                            State = BillingState.Name,
                            IsRenewPlan = PaymentDetail.IsYearlyPlan,
                            IsPayabli = isPayabli
                        };

                        // The request's Amount is the entered amount plus the fee, Fee is also
                        // sent on its own, the zip has its dashes removed, and phone and email are
                        // encrypted. Schedule fields follow the frequency code: "A" sends the
                        // first plan date, "S" sends two and "Q" sends four, each with its id, and
                        // any other code sends MonthlyProcessDay as Day.
                        switch (PaymentDetail.Frequency)
                        {
                            case "A":
                                paymentRequest.PaymentDate1ID = PaymentDetail.RecurringPaymentDate.PaymentDate1ID;
                                paymentRequest.PaymentPlanD1 = PaymentDetail.RecurringPaymentDate.PaymentDate1;
                                break;
                            case "S":
                                paymentRequest.PaymentDate1ID = PaymentDetail.RecurringPaymentDate.PaymentDate1ID;
                                paymentRequest.PaymentDate2ID = PaymentDetail.RecurringPaymentDate.PaymentDate2ID;
                                paymentRequest.PaymentPlanD1 = PaymentDetail.RecurringPaymentDate.PaymentDate1;
                                paymentRequest.PaymentPlanD2 = PaymentDetail.RecurringPaymentDate.PaymentDate2;

                                break;
                            case "Q":
                                paymentRequest.PaymentDate1ID = PaymentDetail.RecurringPaymentDate.PaymentDate1ID;
                                paymentRequest.PaymentDate2ID = PaymentDetail.RecurringPaymentDate.PaymentDate2ID;
                                paymentRequest.PaymentDate3ID = PaymentDetail.RecurringPaymentDate.PaymentDate3ID;
                                paymentRequest.PaymentDate4ID = PaymentDetail.RecurringPaymentDate.PaymentDate4ID;
                                paymentRequest.PaymentPlanD1 = PaymentDetail.RecurringPaymentDate.PaymentDate1;
                                paymentRequest.PaymentPlanD2 = PaymentDetail.RecurringPaymentDate.PaymentDate2;
                                paymentRequest.PaymentPlanD3 = PaymentDetail.RecurringPaymentDate.PaymentDate3;
                                paymentRequest.PaymentPlanD4 = PaymentDetail.RecurringPaymentDate.PaymentDate4;

                                break;
                            default:
                                paymentRequest.Day = PaymentDetail.MonthlyProcessDay.ToString();
                                break;
                        }

                        // PaymentDetail takes the edited plain values, with the same dash-free zip
                        // as the request, before the service call.
                        PaymentDetail.BillingAddress = BillingAddress.Value;
                        PaymentDetail.BillingCity = BillingCity.Value;
                        PaymentDetail.BillingState = BillingState.Name;
                        PaymentDetail.Zip = BillingZip.Value.Replace("-", "");
                        PaymentDetail.PhoneNumber = BillingPhone.Value;
                        PaymentDetail.BillingEmail = BillingEmail.Value;

                        var response = await _recurringPaymentService.SaveExistingRecurringPayment(paymentRequest);

                        // On success the user is told and navigated to "../"; otherwise an error
                        // is shown and the page stays open with the edits.
                        if (response.Saved)
                        {
                            await DialogService.ShowNotification(StringResources.DialogSuccess,
                                PaymentStringResources.Recurring_SaveSuccessfully,
                                StringResources.DialogOKButton);
                            await NavigationService.NavigateAsync("../");
                        }
                        else
                        {
                            await DialogService.ShowErrorMessage(PaymentStringResources.Recurring_SaveFailed,
                                StringResources.Alert);
                        }
                    }
                }
                else
                {
                    // Path without the authorization dialog. Outside the Payabli case, an eCheck
                    // keeps the fee set in InitializeValues (the existing fee, or zero when turned
                    // off), and other payment types fall back to ExistingFee.
                    bool isPayabli = false;
                    if (_payment.PaymentProviderID == PayabliPaymentProviderId || _payment.PaymentProviderID == 0)
                    {
                        if (!_payment.IsRevopay && _payment.IsPayabliEnabled)
                        {
                            isPayabli = true;
                            ConvenienceFeeResponseModel fee =
                                await CalculatePayabliFee(_customerId, paymentType);
                            PaymentDetail.Fee = fee.ConvenienceFee;
                            PaymentDetail.FeeSetupId = fee.FeeSetupId;
                        }
                        else
                        {
                            PaymentDetail.Fee = _payment.PaymentType == PaymentEcheck
                            ? PaymentDetail.Fee
                            : PaymentDetail.ExistingFee;
                        }
                    }
                    else
                    {
                        PaymentDetail.Fee = _payment.PaymentType == PaymentEcheck
                            ? PaymentDetail.Fee
                            : PaymentDetail.ExistingFee;
                    }

                    //Call Update API
                    var paymentRequest = new RecurringPaymentRequest
                    {
                        PayAssessmentBalanceCheckBoxChecked = PayAssessmentBalance,
                        PayCurrentBalanceCheckBoxChecked = PayCurrentBalance,
                        PaymentID = _payment.PaymentID,
                        AccountType = null,
                        Amount = (PaymentAmount.Value.ToDecimal() + PaymentDetail.Fee).ToString(CultureInfo.InvariantCulture),
                        BillingAddress = BillingAddress.Value,
                        BillingAddress1 = PropertyAddress,
                        City = BillingCity.Value,
                        Zip = BillingZip.Value,
                        Fee = PaymentDetail.Fee.ToString(CultureInfo.InvariantCulture),
                        FeeSetupId = PaymentDetail.FeeSetupId,
                        FirstName = PaymentDetail.FirstName,
                        Frequency = PaymentDetail.Frequency,
                        IPAddress = AppCache.CurrentUser.IPAddress,
                        LastName = PaymentDetail.LastName,
                        Phone = EncryptionService.Encrypt(BillingPhone.Value.GetUnmaskedPhoneNumber()),
                        Email = EncryptionService.Encrypt(BillingEmail.Value),
                        State = BillingState.Name,
                        IsRenewPlan = PaymentDetail.IsYearlyPlan,
                        IsPayabli = isPayabli
                    };

                    // Schedule fields follow the same codes as the AI path, but this request sends
                    // the zip as typed, dashes included.
                    switch (PaymentDetail.Frequency)
                    {
                        case "A":
                            paymentRequest.PaymentDate1ID = PaymentDetail.RecurringPaymentDate.PaymentDate1ID;
                            paymentRequest.PaymentPlanD1 = PaymentDetail.RecurringPaymentDate.PaymentDate1;
                            break;
                        case "S":
                            paymentRequest.PaymentDate1ID = PaymentDetail.RecurringPaymentDate.PaymentDate1ID;
                            paymentRequest.PaymentDate2ID = PaymentDetail.RecurringPaymentDate.PaymentDate2ID;
                            paymentRequest.PaymentPlanD1 = PaymentDetail.RecurringPaymentDate.PaymentDate1;
                            paymentRequest.PaymentPlanD2 = PaymentDetail.RecurringPaymentDate.PaymentDate2;

                            break;
                        case "Q":
                            paymentRequest.PaymentDate1ID = PaymentDetail.RecurringPaymentDate.PaymentDate1ID;
                            paymentRequest.PaymentDate2ID = PaymentDetail.RecurringPaymentDate.PaymentDate2ID;
                            paymentRequest.PaymentDate3ID = PaymentDetail.RecurringPaymentDate.PaymentDate3ID;
                            paymentRequest.PaymentDate4ID = PaymentDetail.RecurringPaymentDate.PaymentDate4ID;
                            paymentRequest.PaymentPlanD1 = PaymentDetail.RecurringPaymentDate.PaymentDate1;
                            paymentRequest.PaymentPlanD2 = PaymentDetail.RecurringPaymentDate.PaymentDate2;
                            paymentRequest.PaymentPlanD3 = PaymentDetail.RecurringPaymentDate.PaymentDate3;
                            paymentRequest.PaymentPlanD4 = PaymentDetail.RecurringPaymentDate.PaymentDate4;

                            break;
                        default:
                            paymentRequest.Day = PaymentDetail.MonthlyProcessDay.ToString();
                            break;
                    }

                    // Same copy-back as the AI path, except that the zip keeps its dashes and the
                    // amount is parsed again.
                    PaymentDetail.BillingAddress = BillingAddress.Value;
                    PaymentDetail.BillingCity = BillingCity.Value;
                    PaymentDetail.BillingState = BillingState.Name;
                    PaymentDetail.Zip = BillingZip.Value;
                    PaymentDetail.PhoneNumber = BillingPhone.Value;
                    PaymentDetail.BillingEmail = BillingEmail.Value;
                    PaymentDetail.PaymentAmount = GetDecimalAmount(PaymentAmount.Value);

                    var existingRes =
                        await _recurringPaymentService.SaveExistingRecurringPayment(paymentRequest);

                    if (existingRes.Saved)
                    {
                        await DialogService.ShowNotification(StringResources.DialogSuccess,
                            PaymentStringResources.Recurring_SaveSuccessfully,
                            StringResources.DialogOKButton);

                        await NavigationService.NavigateAsync("../");
                    }
                    else
                    {
                        await DialogService.ShowErrorMessage(PaymentStringResources.Recurring_SaveFailed,
                            StringResources.Alert);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports any failure, including the rethrown Payabli fee error, so no request is
                // sent when the quote fails.
                ExceptionHandlingSvc.HandleException(ex,
                    GetExceptionSource(nameof(RecurringPaymentsViewModel), nameof(SaveRecurringPayment)), true);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Navigate the Edit Frequency Page
        /// </summary>
        private async Task EditFrequency()
        {
            // Marks the frequency as touched so IsModified reports a pending change, then opens
            // the editor. Because OnNavigatedTo skips reloading on back navigation, this flag and
            // the form values survive the round trip.
            try
            {
                if (!RadioButtonChecked)
                {
                    RadioButtonChecked = true;
                    RaisePropertyChanged(nameof(RadioButtonChecked));
                }

                await NavigateToFrequencyEditPage();
            }
            catch (Exception exc)
            {
                ExceptionHandlingSvc.HandleException(exc,
                    GetExceptionSource(nameof(RecurringPaymentsViewModel), nameof(EditFrequency)), true);
            }
        }

        /// <summary>
        /// Go back to the previous page.
        /// </summary>
        /// <returns>true if we can go back to the previous page</returns>
        private async Task<bool> Cancle()
        {
            // Asks before leaving only when IsModified reports changes; with none it goes back at
            // once. Returns true only after GoBackAsync completes, and false when the prompt is
            // declined or an exception occurs.
            try
            {
                var navigateBack = true;
                if (IsModified())
                {
                    navigateBack = await DialogService.ShowMessage(PaymentStringResources.Recurring_SaveAlert,
                        PaymentStringResources.Recurring_UnsavedChangeAlert,
                        StringResources.DialogOKButton, StringResources.Cancel);
                }

                if (navigateBack)
                {
                    await NavigationService.GoBackAsync();

                    return true;
                }
            }
            catch (Exception exc)
            {
                ExceptionHandlingSvc.HandleException(exc,
                    GetExceptionSource(nameof(RecurringECheckPaymentViewModel), nameof(Cancle)), true);
            }

            return false;
        }

        #region Delete Recurring payment

        /// <summary>
        /// Asks Yes or No first. On Yes it calls the service and, when the service returns true,
        /// confirms and navigates back; a false result shows nothing and the page stays.
        /// </summary>
        private async Task Delete()
        {
            try
            {
                if (await DialogService.ShowMessage(
                    PaymentStringResources.Recurring_DeleteAlert,
                    PaymentStringResources.Recurring_ConfirmDeleteRecurringPayment,
                    StringResources.DialogYes, StringResources.DialogNo))
                {
                    IsBusy = true;
                    // Busy indicator shown while the delete request runs.
                    var result = await _recurringPaymentService.DeleteRecurringPayment(_payment.PaymentID);

                    if (result)
                    {
                        await DialogService.ShowNotification(StringResources.DialogSuccess,
                            PaymentStringResources.Recurring_DeleteRecurringPaymentOk,
                            StringResources.DialogOKButton);

                        await NavigationService.GoBackAsync();
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHandlingSvc.HandleException(exc,
                    GetExceptionSource(nameof(RecurringECheckPaymentViewModel), nameof(Delete)), true);
            }
        }

        #endregion

        /// <summary>
        /// Navigate to Edit Frequency Page
        /// </summary>
        private async Task NavigateToFrequencyEditPage()
        {
            // Hands the frequency editor the loaded detail, the label from PaymentTypeText and the
            // original payment under fixed keys.
            NavigationParameters param = new NavigationParameters();
            param.Add("PaymentDetail", PaymentDetail);
            param.Add("FrequencyText", PaymentTypeText);
            param.Add("Payment", _payment);

            await NavigationService.NavigateAsync("EditFrequencyPage", param);
        }

        /// <summary>
        /// If all form is valid
        /// </summary>
        /// <returns>true if form is valid</returns>
        private bool GetIsFormValid() =>
            PaymentAmount.IsValid
            && BillingAddress.IsValid
            && BillingCity.IsValid
            && BillingZip.IsValid
            && BillingPhone.IsValid
            && BillingEmail.IsValid
            && !string.IsNullOrEmpty(BillingState.Name);
        
        /// <summary>
        /// Determines if there are any modifications pending
        /// </summary>
        /// <returns>true if there are modifications pending</returns>
        private bool IsModified()
        {
            // Pending if any field's IsModified flag is set, if the chosen state's name differs
            // from the stored one (stored "Texas" and chosen "Ohio" gives true), or if the
            // frequency editor was opened. The state comparison reads BillingState.Name, so a
            // state must be selected.
            return PaymentAmount.IsModified
                   || BillingAddress.IsModified
                   || BillingCity.IsModified
                   || BillingZip.IsModified
                   || BillingPhone.IsModified
                   || BillingEmail.IsModified
                   // ReSharper disable once PossibleNullReferenceException
                   || !BillingState.Name.Equals(PaymentDetail.BillingState)
                   || RadioButtonChecked;
        }

        /// <summary>
        /// Parsing is delegated to FormatIt.ToDecimal; IsNotFlatAmount and both save paths depend
        /// on its result.
        /// </summary>
        private decimal GetDecimalAmount(string amountString)
        {
            return FormatIt.ToDecimal(amountString);
        }
        
        /// <summary>
        /// Picks the authorization template by frequency code and, for dated plans, by
        /// IsYearlyPlan. Arguments go in a fixed order (date, total, masked account, routing
        /// number, schedule values, fee), so the placeholder indexes in the resource strings depend
        /// on that order. Non-eCheck payments get null.
        /// </summary>
        private string GetAuthorizationText(string shortDateString, string formattedTotalAmount,
            string formattedConvenienceFee)
        {
            if (_payment.PaymentType != PaymentEcheck)
                return null;

            switch (PaymentDetail.Frequency)
            {
                // Monthly passes MonthlyProcessDay as its schedule value.
                case "M":
                    if (_payment.PaymentType == PaymentEcheck)
                    {
                        return string.Format(PaymentStringResources.Payments_ECheckMonthlyRecurringAuthorization2,
                            shortDateString,
                            formattedTotalAmount,
                            MaskedBankAccountNumber,
                            RoutingNumber,
                            PaymentDetail.MonthlyProcessDay,
                            formattedConvenienceFee);
                    }

                    break;
                // Quarterly passes all four plan dates; when IsYearlyPlan is false they are
                // formatted with the year, otherwise as month and day only.
                case ("Q"):
                    if (!PaymentDetail.IsYearlyPlan)
                    {
                        return string.Format(
                            PaymentStringResources.Payments_ECheckQuarterlyRenewalAuthorization2,
                            shortDateString,
                            formattedTotalAmount,
                            MaskedBankAccountNumber,
                            RoutingNumber,
                            $"{PaymentDetail.RecurringPaymentDate.PaymentDate1:MM/dd/yyyy}",
                            $"{PaymentDetail.RecurringPaymentDate.PaymentDate2:MM/dd/yyyy}",
                            $"{PaymentDetail.RecurringPaymentDate.PaymentDate3:MM/dd/yyyy}",
                            $"{PaymentDetail.RecurringPaymentDate.PaymentDate4:MM/dd/yyyy}",
                            formattedConvenienceFee);
                    }

                    return string.Format(
                        PaymentStringResources.Payments_ECheckQuarterlyNonRenewalAuthorization2,
                        shortDateString,
                        formattedTotalAmount,
                        MaskedBankAccountNumber,
                        RoutingNumber,
                        $"{PaymentDetail.RecurringPaymentDate.PaymentDate1:MM/dd}",
                        $"{PaymentDetail.RecurringPaymentDate.PaymentDate2:MM/dd}",
                        $"{PaymentDetail.RecurringPaymentDate.PaymentDate3:MM/dd}",
                        $"{PaymentDetail.RecurringPaymentDate.PaymentDate4:MM/dd}",
                        formattedConvenienceFee);
                // Semi-annual passes two dates, month and day only for yearly plans and with the
                // year otherwise; annual below does the same with one date.
                case ("S"):
                    if (PaymentDetail.IsYearlyPlan)
                    {
                        return string.Format(
                            PaymentStringResources.Payments_ECheckSemiAnnualRenewalAuthorization2,
                            shortDateString,
                            formattedTotalAmount,
                            MaskedBankAccountNumber,
                            RoutingNumber,
                            $"{PaymentDetail.RecurringPaymentDate.PaymentDate1:MM/dd}",
                            $"{PaymentDetail.RecurringPaymentDate.PaymentDate2:MM/dd}",
                            formattedConvenienceFee);
                    }
                    else
                    {
                        return string.Format(
                            PaymentStringResources.Payments_ECheckSemiAnnualNonRenewalAuthorization2,
                            shortDateString,
                            formattedTotalAmount,
                            MaskedBankAccountNumber,
                            RoutingNumber,
                            $"{PaymentDetail.RecurringPaymentDate.PaymentDate1:MM/dd/yyyy}",
                            $"{PaymentDetail.RecurringPaymentDate.PaymentDate2:MM/dd/yyyy}",
                            formattedConvenienceFee);
                    }
                case ("A"):
                    if (PaymentDetail.IsYearlyPlan)
                    {
                        return string.Format(PaymentStringResources.Payments_ECheckAnnualRenewalAuthorization2,
                            shortDateString,
                            formattedTotalAmount,
                            MaskedBankAccountNumber,
                            RoutingNumber,
                            $"{PaymentDetail.RecurringPaymentDate.PaymentDate1:MM/dd}",
                            formattedConvenienceFee);
                    }
                    else
                    {
                        return string.Format(PaymentStringResources.Payments_ECheckAnnualNonRenewalAuthorization2,
                            shortDateString,
                            formattedTotalAmount,
                            MaskedBankAccountNumber,
                            RoutingNumber,
                            $"{PaymentDetail.RecurringPaymentDate.PaymentDate1:MM/dd/yyyy}",
                            formattedConvenienceFee);
                    }
            }

            // Reached for frequency codes not handled above.
            return null;
        }

        #endregion
    }
}
