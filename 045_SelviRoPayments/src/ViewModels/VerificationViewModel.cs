/*
 * Drives the read-only payment verification screen, and the payment submission that follows it. On
 * a new navigation it stores the submit delegate passed in, asks the payment service for the
 * IsAiCustomer flag, and then runs InitializeValues. InitializeValues copies amounts, fees, card
 * or bank details, addresses and recurring dates from the cached
 * PaymentsCache.PaymentDetailMessage into bindable properties, and builds the eCheck authorization
 * text. On submit it asks for confirmation and writes the eCheck fee back into the cached message.
 * It then passes that message to the stored delegate, may copy the billing address into the user's
 * profile, and opens the confirmation page. Every property setter raises a change notification
 * only when the value actually changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelviRo.Config.Services;
using SelviRo.Core.Extensions;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Templates;
using SelviRo.Core.Utility;
using SelviRo.Payments.Localization;
using SelviRo.Payments.Models;
using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Enums;
using SelviRo.Payments.ViewModels.Messages;
using SelviRo.Profile.Services;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels
{
    /// <summary>
    /// Gets nearly all of its input from the shared payment cache; the navigation parameters carry
    /// only the submit delegate, so the cache must already hold the detail message when this page
    /// opens.
    /// </summary>
    public class VerificationViewModel : PaymentViewModelBase, IPaymentVerificationViewModel
    {
        /// <summary>
        /// Used only after a successful submit, to copy a billing address that differs from the
        /// property address into the user's profile.
        /// </summary>
        private readonly IProfileService _profileService;
        /// <summary>
        /// Holds the delegate that performs the actual submission; it is set from navigation data
        /// and invoked in OnOnSubmitTapped.
        /// </summary>
        private Func<IPaymentMessage, Task<IPaymentMessage>> _submitFunc;
        private string _frequencyId;
        private RecurringPaymentDates _recurringPaymentDates;
        private bool _isRenewPlan;
        private string _badResult;
        private bool _isBillingSameAsProperty;
        private bool _showConvenienceFeeNotice;
        private string _routingNumber;
        private string _bankAccountNumber;
        private string _maskedBankAccountNumber;
        /// <summary>
        /// Differs from _maskedBankAccountNumber: this one holds only the last four digits with no
        /// prefix, and it is the form placed into the eCheck authorization text.
        /// </summary>
        private string _bankAccountNumberMasked;
        private string _convenienceFeeNotice;
        private string _convenienceFeeNoticeWarning;
        private bool _showCreditCard;
        private bool _showECheck;
        private bool _showRecurring;
        private bool _showOneTime;
        private AccountTypeModel _bankAccountType;
        private string _creditCardNumber;
        private string _maskedCreditCardNumber;
        private string _expirationDateMmyy;
        /// <summary>
        /// Read-only address shown on the page; built at the end of InitializeValues from billing
        /// or property fields, depending on IsBillingSameAsProperty.
        /// </summary>
        private IAddress _propertyAddress2;
        private string _propertyAddress;
        private string _propertyCity;
        private string _propertyState;
        private string _propertyZip;
        private string _finalAuthorizationText;
        private bool _isAiCustomer;
        private bool _isSubLedgerEnabled;
        /// <summary>
        /// Holds only the subledger lines with a positive amount; it stays null when the subledger
        /// breakdown path is not taken.
        /// </summary>
        private ObservableCollection<SubledgerPayment> _paymentDetails;

        /// <summary>
        /// Passes the payment and config services to the base class and keeps the profile service
        /// for the post-submit profile update.
        /// </summary>
        public VerificationViewModel(IPaymentService paymentService, IProfileService profileService,
            IConfigService configService) : base(paymentService, configService)
        {
            _profileService = profileService;
        }

        /// <summary>
        /// Private wrapper around the submit delegate; it raises a notification like the public
        /// properties, but nothing outside this class can bind to or replace it.
        /// </summary>
        private Func<IPaymentMessage, Task<IPaymentMessage>> SubmitFunc
        {
            get => _submitFunc;
            set
            {
                if (Equals(_submitFunc, value))
                {
                    return;
                }

                _submitFunc = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fills every display property from the cached detail message. It must run after
        /// IsAiCustomer is set, because the eCheck fee source and the authorization text both
        /// branch on it. When the cache holds no message, only the titles, notices, visibility
        /// flags and an address of nulls are set.
        /// </summary>
        private async Task InitializeValues()
        {
            // Credit card with one-time frequency gets the card verify title, and credit card with
            // any other frequency gets the recurring verify title. Every non-card type gets the
            // eCheck verify title.
            PageTitle = GetPageTitle(Type is PaymentType.CreditCard
                ? Frequency is PaymentFrequency.OneTime
                    ? PaymentStringResources.Payments_CreditCardVerify
                    : PaymentStringResources.Recurring_VerifyPayment_Title
                : PaymentStringResources.Payments_ECheckVerify);
            SubmitButtonText = PaymentStringResources.Payments_SubmitPayment;

            var paymentDetailMessage = PaymentsCache.PaymentDetailMessage;

            // Set here so recurring-dependent bindings are right while the awaits below run; the
            // same value is assigned again near the end.
            ShowRecurring = Frequency is PaymentFrequency.Recurring;

            if (paymentDetailMessage != null)
            {
                // The subledger breakdown applies only when lines exist and neither whole-balance
                // option is chosen. The total sums every line, but only positive lines are listed.
                // For example, lines of 50, 0 and -10 give PaymentAmount 40 and list just the 50
                // line.
                if (paymentDetailMessage.SubledgerPayments is {Count: > 0} && !PayCurrentBalance &&
                    !PayAssessmentBalance)
                {
                    decimal totalAmount = 0;
                    PaymentDetails = new ObservableCollection<SubledgerPayment>();
                    foreach (var item in paymentDetailMessage.SubledgerPayments)
                    {
                        totalAmount += item.SubledgerAmount;

                        if (item.SubledgerAmount <= Decimal.Zero)
                            continue;
                        PaymentDetails.Add(new SubledgerPayment()
                        {
                            Description = item.Description,
                            SubledgerAmount = item.SubledgerAmount
                        });
                    }

                    // PaymentAmount is a double, so the decimal sum is converted here, after all
                    // lines have been added.
                    this.PaymentAmount = Convert.ToDouble(totalAmount);
                }
                else
                {
                    // Without a usable subledger breakdown, the amount entered earlier in the flow
                    // is used as is.
                    this.PaymentAmount = paymentDetailMessage.PaymentAmount;
                }

                // Starting fee. The card branch may replace it with the fee model's value, and the
                // eCheck branch with a service lookup or the message's own fee.
                this.ConvenienceFee = paymentDetailMessage.ConvenienceFee;

                // Checks the concrete ECheckPaymentMessage so that BankAccountType is known before
                // the billing name decision just below.
                if (paymentDetailMessage is ECheckPaymentMessage echeckMessage)
                {
                    BankAccountType = echeckMessage.BankAccountType;
                }


                // Copies recurring data up front, because the FrequencyId-driven authorization
                // text later reads these values.
                if (paymentDetailMessage is IRecurringPaymentMessage recurringMessage)
                {
                    RecurringPaymentDates = recurringMessage.RecurringPaymentDates;
                    IsRenewPlan = recurringMessage.IsRenewPlan;
                    FrequencyId = recurringMessage.FrequencyId;
                }

                if (paymentDetailMessage.BillingAddress != null)
                {
                    // For an eCheck whose account type ID is 2 or 3, BillingName is not taken from
                    // the message and keeps its prior value. Every other case copies the name.
                    if (paymentDetailMessage.Type == PaymentType.ECheck && BankAccountType != null)
                    {
                        if (BankAccountType.AccountTypeID == 2 || BankAccountType.AccountTypeID == 3)
                        {
                            // The property is read but the value is discarded, so nothing on the
                            // view model changes in this branch.
                            var _ = paymentDetailMessage.BillingAddress.BillingName; //business name we will not show
                        }
                        else
                        {
                            BillingName = paymentDetailMessage.BillingAddress.BillingName;
                        }
                    }
                    else
                    {
                        BillingName = paymentDetailMessage.BillingAddress.BillingName;
                    }

                    BillingAddress = paymentDetailMessage.BillingAddress.Address;
                    BillingCity = paymentDetailMessage.BillingAddress.City;
                    BillingState = paymentDetailMessage.BillingAddress.State;
                    BillingZip = paymentDetailMessage.BillingAddress.Zip;
                }

                if (paymentDetailMessage.PropertyAddress != null)
                {
                    PropertyName = paymentDetailMessage.PropertyAddress.PropertyName;
                    PropertyAddress = paymentDetailMessage.PropertyAddress.Address;
                    PropertyCity = paymentDetailMessage.PropertyAddress.City;
                    PropertyState = paymentDetailMessage.PropertyAddress.State;
                    PropertyZip = paymentDetailMessage.PropertyAddress.Zip;
                }

                // Masks the card to its last four digits; for example, "4111111111111111" becomes
                // "XXXX-1111". A number shorter than four characters is shown unmasked.
                if (paymentDetailMessage is ICreditCardPaymentMessage creditCardMessage)
                {
                    CreditCardNumber = creditCardMessage.CreditCardNumber;
                    MaskedCreditCardNumber = CreditCardNumber.Length >= 4
                        ? $"XXXX-{CreditCardNumber.Substring(CreditCardNumber.Length - 4)}"
                        : CreditCardNumber;

                    ExpirationDateMMYY = creditCardMessage.ExpirationDateMMYY;
                    // Only when a fee model is present is the fee overwritten and the expiry
                    // reformatted. If the Fee string fails to parse, TryParse leaves the fee at 0.
                    if (creditCardMessage.RevoPayFeeModel != null)
                    {
                        double.TryParse(creditCardMessage.RevoPayFeeModel.Fee, out var fee);
                        ConvenienceFee = fee;
                        //display in mmyy format
                        var chunkLength = 2;
                        var chunks = new List<string>();
                        for (var i = 0; i < ExpirationDateMMYY.Length; i += chunkLength)
                        {
                            var nextChunkLength = Math.Min(chunkLength, ExpirationDateMMYY.Length - i);
                            var chunk = ExpirationDateMMYY.Substring(i, nextChunkLength);
                            chunks.Add(chunk);
                        }

                        ExpirationDateMMYY = $"{chunks[0]}/{chunks[1]}";
                    }
                }
                else if (paymentDetailMessage is IECheckPaymentMessage bankAccountTypemessage)
                {
                    BankAccountNumber = bankAccountTypemessage.BankAccountNumber;
                    // Builds two masked forms from the same number; for example, "123456789" gives
                    // "XXXX-6789" for display and "6789" for the authorization text. An empty or
                    // null number, or one shorter than four characters, is kept as is.
                    MaskedBankAccountNumber = !string.IsNullOrEmpty(BankAccountNumber) && BankAccountNumber.Length >= 4
                        ? $"XXXX-{BankAccountNumber.Substring(BankAccountNumber.Length - 4)}"
                        : BankAccountNumber;

                    BankAccountNumberMasked = !string.IsNullOrEmpty(BankAccountNumber) && BankAccountNumber.Length >= 4
                        ? BankAccountNumber.Substring(BankAccountNumber.Length - 4)
                        : BankAccountNumber;

                    RoutingNumber = bankAccountTypemessage.RoutingNumber;
                    BankAccountType = bankAccountTypemessage.BankAccountType;

                    // For IsAiCustomer the eCheck fee is fetched from the payment service for the
                    // current PaymentAmount. That is why PaymentAmount must be final before this
                    // point, and why this method is async.
                    if (IsAiCustomer)
                    {
                        if (Frequency == PaymentFrequency.OneTime)
                        {
                            ConvenienceFee =
                                (await PaymentService.GetOneTimeAiECheckFee(PaymentAmount)).ConvenienceFee
                                .ToDouble();
                        }
                        else
                        {
                            ConvenienceFee =
                                (await PaymentService.GetRecurringAiECheckFee(PaymentAmount)).ConvenienceFee
                                .ToDouble();
                        }
                    }
                    else
                    {
                        ConvenienceFee = bankAccountTypemessage.ConvenienceFee;
                    }
                }

                // Copied last because the PropertyAddress2 construction below chooses its source
                // fields from this flag.
                IsBillingSameAsProperty = paymentDetailMessage.IsBillingSameAsProperty;
            }

            // Appends the formatted fee to the chosen notice text using the fee as it stands now;
            // the recurring fee reset further down does not rebuild this notice.
            ConvenienceFeeNotice = Type is PaymentType.CreditCard
                ? PaymentStringResources.Payments_ConvenienceFeeNotice
                : PaymentStringResources.Recurring_Fee_Note;
            ConvenienceFeeNotice = ConvenienceFeeNotice + FormattedConvenienceFee;

            // Card payments get the recurring fee warning text, and every other type gets the
            // pass-through notice.
            ConvenienceFeeNoticeWarning = Type is PaymentType.CreditCard
                ? PaymentStringResources.Recurring_Fee_Warning
                : PaymentStringResources.Payments_ConvenienceFeeNoticePassthrough;

            // The check is non-negative, so a fee of exactly zero still shows the notice.
            ShowConvenienceFeeNotice = ConvenienceFee >= 0;
            ShowCreditCard = Type == PaymentType.CreditCard;
            ShowECheck = Type == PaymentType.ECheck;
            ShowOneTime = Frequency is PaymentFrequency.OneTime;
            ShowRecurring = Frequency is PaymentFrequency.Recurring;
            // The authorization date is the device's current local date in the current culture's
            // short date format, fixed at the moment the page initializes.
            var paymentDate = DateTime.Now.ToShortDateString();
            var zip = string.Empty;
            // Billing zips longer than five characters get a hyphen after the fifth; for example,
            // "123456789" becomes "12345-6789". Shorter zips, or a null, pass through unchanged.
            if (paymentDetailMessage?.BillingAddress?.Zip?.Length > 5)
            {
                zip = paymentDetailMessage.BillingAddress.Zip.Insert(5, "-");
            }
            else
            {
                zip = paymentDetailMessage?.BillingAddress?.Zip;
            }

            // When billing matches the property, the billing fields are shown with the hyphenated
            // zip and no unit. Otherwise the property fields are shown with their raw zip and unit
            // number.
            PropertyAddress2 = new Address()
            {
                IsEditMode = false,
                IsReadOnly = true,
                Unit = IsBillingSameAsProperty ? null : paymentDetailMessage?.PropertyAddress?.UnitNumber,
                Address1 = IsBillingSameAsProperty
                    ? paymentDetailMessage?.BillingAddress?.Address
                    : paymentDetailMessage?.PropertyAddress?.Address,
                City = IsBillingSameAsProperty
                    ? paymentDetailMessage?.BillingAddress?.City
                    : paymentDetailMessage?.PropertyAddress?.City,
                State = IsBillingSameAsProperty
                    ? paymentDetailMessage?.BillingAddress?.State
                    : paymentDetailMessage?.PropertyAddress?.State,
                Zip = IsBillingSameAsProperty
                    ? zip
                    : paymentDetailMessage?.PropertyAddress?.Zip
            };
            // Authorization text is produced only for eCheck payments of IsAiCustomer customers;
            // in every other case FinalAuthorizationText keeps whatever value it already had.
            if (paymentDetailMessage != null && ShowECheck)
            {
                if (IsAiCustomer)
                {
                    // One-time payments use a single template filled with the date, total, last
                    // four account digits, routing number and fee.
                    if (ShowOneTime)
                    {
                        this.FinalAuthorizationText = string.Format(
                            PaymentStringResources.Payments_ECheckOneTimeAuthorization,
                            paymentDate, FormattedTotalAmount,
                            BankAccountNumberMasked, RoutingNumber, FormattedConvenienceFee);
                    }
                    else if (ShowRecurring)
                    {
                        // When the message says the recurring eCheck fee is turned off, the fee is
                        // reset to zero before it is formatted into the text and written back to
                        // the cache.
                        if (paymentDetailMessage.IsECheckFeeTurnOffForRecurPayMent)
                        {
                            ConvenienceFee = default;
                        }

                        // Whole-balance options show a fixed resource string instead of a currency
                        // amount. The assessment case uses a different resource here than the
                        // FormattedTotalAmount property does.
                        var totalAmount = PayAssessmentBalance
                            ? PaymentStringResources.Payments_PayAssessmentFormattedTotalAmount
                            : PayCurrentBalance
                                ? PaymentStringResources
                                    .Payments_PayCurrentBalanceFormattedTotalAmount
                                : FormattedTotalAmount;

                        // Writes the final fee into the cached message so the later submission
                        // carries the same fee the authorization text shows.
                        paymentDetailMessage.ConvenienceFee = ConvenienceFee;
                        PaymentsCache.PaymentDetailMessage = paymentDetailMessage;
                        // Picks a template by FrequencyId and the message's IsRenewPlan. Monthly
                        // uses the day of the month, quarterly uses four dates, semi-annual two
                        // and annual one. Renewal plans show month/day and non-renewal plans the
                        // full date. Any other FrequencyId leaves the text unset.
                        if (FrequencyId == "M")
                        {
                            this.FinalAuthorizationText = string.Format(
                                PaymentStringResources.Payments_ECheckMonthlyRecurringAuthorization, paymentDate,
                                totalAmount,
                                BankAccountNumberMasked, RoutingNumber, RecurringPaymentDates.Day,
                                FormattedConvenienceFee);
                        }
                        else if (FrequencyId == "Q" &&
                                 !paymentDetailMessage.IsRenewPlan)
                        {
                            this.FinalAuthorizationText = string.Format(
                                PaymentStringResources.Payments_ECheckQuarterlyNonRenewalAuthorization,
                                paymentDate,
                                totalAmount,
                                BankAccountNumberMasked, RoutingNumber,
                                $"{RecurringPaymentDates.PaymentDate1:MM/dd/yyyy}",
                                $"{RecurringPaymentDates.PaymentDate2:MM/dd/yyyy}",
                                $"{RecurringPaymentDates.PaymentDate3:MM/dd/yyyy}",
                                $"{RecurringPaymentDates.PaymentDate4:MM/dd/yyyy}",
                                FormattedConvenienceFee);
                        }
                        else if (FrequencyId == "Q" &&
                                 paymentDetailMessage.IsRenewPlan)
                        {
                            this.FinalAuthorizationText = string.Format(
                                PaymentStringResources.Payments_ECheckQuarterlyRenewalAuthorization, paymentDate,
                                totalAmount,
                                BankAccountNumberMasked, RoutingNumber,
                                $"{RecurringPaymentDates.PaymentDate1:MM/dd}",
                                $"{RecurringPaymentDates.PaymentDate2:MM/dd}",
                                $"{RecurringPaymentDates.PaymentDate3:MM/dd}",
                                $"{RecurringPaymentDates.PaymentDate4:MM/dd}",
                                FormattedConvenienceFee);
                        }
                        else if (FrequencyId == "S" &&
                                 paymentDetailMessage.IsRenewPlan)
                        {
                            this.FinalAuthorizationText = string.Format(
                                PaymentStringResources.Payments_ECheckSemiAnnualRenewalAuthorization, paymentDate,
                                totalAmount,
                                BankAccountNumberMasked, RoutingNumber,
                                $"{RecurringPaymentDates.PaymentDate1:MM/dd}",
                                $"{RecurringPaymentDates.PaymentDate2:MM/dd}",
                                FormattedConvenienceFee);
                        }
                        else if (FrequencyId == "S" &&
                                 !paymentDetailMessage.IsRenewPlan)
                        {
                            this.FinalAuthorizationText = string.Format(
                                PaymentStringResources.Payments_ECheckSemiAnnualNonRenewalAuthorization, paymentDate,
                                totalAmount,
                                BankAccountNumberMasked, RoutingNumber,
                                $"{RecurringPaymentDates.PaymentDate1:MM/dd/yyyy}",
                                $"{RecurringPaymentDates.PaymentDate2:MM/dd/yyyy}",
                                FormattedConvenienceFee);
                        }
                        else if (FrequencyId == "A" &&
                                 paymentDetailMessage.IsRenewPlan)
                        {
                            this.FinalAuthorizationText = string.Format(
                                PaymentStringResources.Payments_ECheckAnnualRenewalAuthorization, paymentDate,
                                totalAmount,
                                BankAccountNumberMasked, RoutingNumber,
                                $"{RecurringPaymentDates.PaymentDate1:MM/dd}",
                                FormattedConvenienceFee);
                        }
                        else if (FrequencyId == "A" &&
                                 !paymentDetailMessage.IsRenewPlan)
                        {
                            this.FinalAuthorizationText = string.Format(
                                PaymentStringResources.Payments_ECheckAnnualNonRenewalAuthorization,
                                paymentDate,
                                totalAmount,
                                BankAccountNumberMasked, RoutingNumber,
                                $"{RecurringPaymentDates.PaymentDate1:MM/dd/yyyy}",
                                FormattedConvenienceFee);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Whole-balance options replace the currency amount with fixed resource text; otherwise
        /// TotalAmount is shown in currency format.
        /// </summary>
        public override string FormattedTotalAmount =>
            PayAssessmentBalance
                ? PaymentStringResources.Payments_PayAssessmentBalanceFormattedTotalAmount
                : PayCurrentBalance
                    ? PaymentStringResources.Payments_PayCurrentBalanceFormattedTotalAmount
                    : TotalAmount.ToCurrency();

        /// <summary>
        /// eCheck goes up two levels with the relative "../../" path, while every other type goes
        /// back a single page. Both paths return true.
        /// </summary>
        public override async Task<bool> GoBackButtonPressed()
        {
            if (Type is PaymentType.ECheck)
            {
                await NavigationService.NavigateAsync("../../");
            }
            else
            {
                await NavigationService.GoBackAsync();
            }

            return true;
        }

        /// <summary>
        /// Asks for confirmation, then submits the cached message through the stored delegate, may
        /// update the profile, and moves to the confirmation page. Declining the dialog does
        /// nothing.
        /// </summary>
        protected override async Task OnOnSubmitTapped()
        {
            // Runs on the main thread because it shows a dialog, toggles the busy state and
            // navigates.
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                var confirmation = false;
                // Only the dialog message differs between one-time and recurring; both share the
                // same title and Yes/No buttons.
                if (ShowOneTime)
                {
                    confirmation = await DialogService.ShowMessage(PaymentStringResources.Recurring_MakePayment,
                        PaymentStringResources.OneTime_Confirm_MakePayment, StringResources.DialogYes,
                        StringResources.DialogNo);
                }
                else
                {
                    confirmation = await DialogService.ShowMessage(PaymentStringResources.Recurring_MakePayment,
                        PaymentStringResources.Recurring_Confirm_MakePayment, StringResources.DialogYes,
                        StringResources.DialogNo);
                }

                if (confirmation)
                {
                    try
                    {
                        // Set before any awaited work; the finally block clears it again on every
                        // exit path, including the early return and a thrown exception.
                        IsBusy = true;
                        if (Type is PaymentType.ECheck)
                        {
                            // Writes the eCheck fee back into the cache, because this fee may have
                            // come from a service lookup and not from the cached message.
                            PaymentsCache.PaymentDetailMessage.ConvenienceFee = ConvenienceFee;
                        }

                        // SubmitFunc must already be set by navigation. A null result ends the
                        // flow without any profile update or navigation.
                        var paymentMessage =
                            await SubmitFunc.Invoke((IPaymentMessage) PaymentsCache.PaymentDetailMessage);
                        if (paymentMessage == null)
                        {
                            return;
                        }

                        // Runs only when the flag is explicitly false. It copies the billing
                        // address, email and phone from the returned message into the fetched
                        // profile and saves it.
                        if (paymentMessage.IsBillingSameAsProperty == false)
                        {
                            var myProfile = await _profileService.GetMyProfile();
                            myProfile.StreetAddress = paymentMessage.BillingAddress.Address;
                            myProfile.City = paymentMessage.BillingAddress.City;
                            myProfile.State = paymentMessage.BillingAddress.State;
                            myProfile.Zip = paymentMessage.BillingAddress.Zip;
                            myProfile.EmailAddress = paymentMessage.BillingAddress.Email;
                            myProfile.HomePhone = paymentMessage.BillingAddress.Phone;

                            await _profileService.UpdateProfile(myProfile);
                        }

                        // Reached only after a non-null submit result and any profile update have
                        // finished.
                        await NavigationService.NavigateAsync("ConfirmationPage");
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }
            });
        }

        /// <summary>
        /// Acts only on a new navigation, so returning to this page neither replaces the submit
        /// delegate nor reloads values from the cache.
        /// </summary>
        protected override void OnOnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode().Equals(NavigationMode.New))
            {
                var data = parameters.GetData<ISubmitFunctionMessage>();
                SubmitFunc = data.SubmitFunction;
                // Initialization is queued on the main thread without awaiting it. Any exception
                // from the service calls or from InitializeValues is passed to the shared
                // exception handler with this method named as the source.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // Must come before InitializeValues, which branches on this flag for both
                        // the fee and the authorization text.
                        IsAiCustomer = await PaymentService.GetIsAiCustomer();
                        await InitializeValues();
                        // Set after InitializeValues, so it keeps its previous value if
                        // initialization throws.
                        IsSubLedgerEnabled = ConfigService.ConfigDetails.PaymentModAvailable.SubledgersEnabled;
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(VerificationViewModel), nameof(OnOnNavigatedTo)));
                    }
                });
            }
        }

        /// <summary>
        /// This page always reports itself as dirty, whatever the state of its fields.
        /// </summary>
        protected override bool GetIsDirty() => true;

        /// <summary>
        /// Everything was checked on the pages before; the payment can be submitted from here.
        /// </summary>
        public override bool IsSubmitEnabled => true;

        /// <summary>
        /// Changing the frequency also notifies the text and the payment-visibility properties
        /// derived from it, so bound views refresh them together.
        /// </summary>
        public string FrequencyId
        {
            get => _frequencyId;
            set
            {
                if (string.Equals(_frequencyId, value, StringComparison.Ordinal))
                {
                    return;
                }

                _frequencyId = value;
                OnPropertyChanged(nameof(FrequencyText));
                OnPropertyChanged(nameof(IsMonthly));
                OnPropertyChanged(nameof(IsSecondPaymentVisible));
                OnPropertyChanged(nameof(IsThirdPaymentVisible));
                OnPropertyChanged(nameof(IsFourthPaymentVisible));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Compared with Equals, so assigning a different instance raises a notification, while
        /// assigning the same reference again does not.
        /// </summary>
        public RecurringPaymentDates RecurringPaymentDates
        {
            get => _recurringPaymentDates;
            set
            {
                if (Equals(_recurringPaymentDates, value))
                {
                    return;
                }

                _recurringPaymentDates = value;
                OnPropertyChanged();
            }
        }

        public bool IsRenewPlan
        {
            get => _isRenewPlan;
            set
            {
                if (_isRenewPlan == value)
                {
                    return;
                }

                _isRenewPlan = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Maps the single-letter frequency IDs to display text. Any unrecognized value, including
        /// null, falls through to "Annual".
        /// </summary>
        public string FrequencyText
        {
            get
            {
                if (FrequencyId == "O")
                    return "One Time Payment";
                if (FrequencyId == "M")
                    return "Monthly";
                if (FrequencyId == "Q")
                    return "Quarterly";
                if (FrequencyId == "S")
                    return "Semi-Annual";
                return "Annual";
            }
        }

        /// <summary>
        /// True only for "M"; every other ID, or null, yields false.
        /// </summary>
        public bool IsMonthly { get => FrequencyId == "M"; }

        /// <summary>
        /// Shows second recurring payment for quarterly and semiannual
        /// </summary>
        public bool IsSecondPaymentVisible { get => FrequencyId != "A" && FrequencyId != "M"; }

        /// <summary>
        /// Shows third recurring payment for quarterly only
        /// </summary>
        public bool IsThirdPaymentVisible { get => FrequencyId == "Q"; }

        /// <summary>
        /// Shows fourth recurring payment for quarterly only
        /// </summary>
        public bool IsFourthPaymentVisible { get => FrequencyId == "Q"; }


        /// <summary>
        /// Read from the config service on each access, with no change notification, so bindings
        /// see later config changes only if something else refreshes them.
        /// </summary>
        public string AssessmentBalanceMessageTitle =>
            ConfigService.ConfigDetails.AssessmentBalanceMessage.Title;

        public string AssessmentBalanceMessage =>
            ConfigService.ConfigDetails.AssessmentBalanceMessage.HelpText;

        public bool ShowAssementHelpOption =>
            ConfigService.ConfigDetails.AssessmentBalanceMessage.ShowHelpText;

        /// <summary>
        /// Holds a plain string with the same notify-on-change pattern as the other properties.
        /// </summary>
        public string BadResult
        {
            get => _badResult;
            set
            {
                if (string.Equals(_badResult, value, StringComparison.Ordinal))
                {
                    return;
                }

                _badResult = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Public setter, but within this class it is assigned only from the cached message during
        /// initialization; PropertyAddress2 is built from its value at that time.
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
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Private setter: its value depends only on the fee check at the end of InitializeValues.
        /// </summary>
        public bool ShowConvenienceFeeNotice
        {
            get => _showConvenienceFeeNotice;
            private set
            {
                if (_showConvenienceFeeNotice == value)
                {
                    return;
                }

                _showConvenienceFeeNotice = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Filled only on the eCheck path and used directly in the authorization templates.
        /// </summary>
        public string RoutingNumber
        {
            get => _routingNumber;
            private set
            {
                if (string.Equals(_routingNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _routingNumber = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the full account number from the message; the page can show it through either of
        /// the two masked forms.
        /// </summary>
        public string BankAccountNumber
        {
            get => _bankAccountNumber;
            private set
            {
                if (string.Equals(_bankAccountNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _bankAccountNumber = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Display form with the "XXXX-" prefix and the last four digits.
        /// </summary>
        public string MaskedBankAccountNumber
        {
            get => _maskedBankAccountNumber;
            private set
            {
                if (string.Equals(_maskedBankAccountNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _maskedBankAccountNumber = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the last four digits only; this is the form passed to the authorization string
        /// templates.
        /// </summary>
        public string BankAccountNumberMasked
        {
            get => _bankAccountNumberMasked;
            private set
            {
                if (string.Equals(_bankAccountNumberMasked, value, StringComparison.Ordinal))
                {
                    return;
                }

                _bankAccountNumberMasked = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the notice resource text with the formatted fee appended, fixed when
        /// InitializeValues runs.
        /// </summary>
        public string ConvenienceFeeNotice
        {
            get => _convenienceFeeNotice;
            private set
            {
                if (string.Equals(_convenienceFeeNotice, value, StringComparison.Ordinal))
                {
                    return;
                }

                _convenienceFeeNotice = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds one of two resource strings chosen by payment type; no fee amount is added to it.
        /// </summary>
        public string ConvenienceFeeNoticeWarning
        {
            get => _convenienceFeeNoticeWarning;
            private set
            {
                if (string.Equals(_convenienceFeeNoticeWarning, value, StringComparison.Ordinal))
                {
                    return;
                }

                _convenienceFeeNoticeWarning = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This flag and ShowECheck come from the same Type value, so at most one of them is true.
        /// </summary>
        public bool ShowCreditCard
        {
            get => _showCreditCard;
            private set
            {
                if (_showCreditCard == value)
                {
                    return;
                }

                _showCreditCard = value;
                OnPropertyChanged();
            }
        }

        public bool ShowECheck
        {
            get => _showECheck;
            private set
            {
                if (_showECheck == value)
                {
                    return;
                }

                _showECheck = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Assigned twice during initialization, with the same value both times, since the
        /// frequency does not change in between.
        /// </summary>
        public bool ShowRecurring
        {
            get => _showRecurring;
            private set
            {
                if (_showRecurring == value)
                {
                    return;
                }

                _showRecurring = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Used to choose the one-time confirmation dialog and the one-time eCheck authorization
        /// template.
        /// </summary>
        public bool ShowOneTime
        {
            get => _showOneTime;
            private set
            {
                if (_showOneTime == value)
                {
                    return;
                }

                _showOneTime = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Can be set twice during initialization, first from the concrete eCheck message and then
        /// from the interface view of the same message.
        /// </summary>
        public AccountTypeModel BankAccountType
        {
            get => _bankAccountType;
            private set
            {
                if (Equals(_bankAccountType, value))
                {
                    return;
                }

                _bankAccountType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the full card number; the length check when masking it assumes it is non-null.
        /// </summary>
        public string CreditCardNumber
        {
            get => _creditCardNumber;
            private set
            {
                if (string.Equals(_creditCardNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _creditCardNumber = value;
                OnPropertyChanged();
            }
        }

        public string MaskedCreditCardNumber
        {
            get => _maskedCreditCardNumber;
            private set
            {
                if (string.Equals(_maskedCreditCardNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _maskedCreditCardNumber = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the raw value from the message, or the slash-formatted "MM/YY" when a fee model
        /// was present.
        /// </summary>
        public string ExpirationDateMMYY
        {
            get => _expirationDateMmyy;
            private set
            {
                if (string.Equals(_expirationDateMmyy, value, StringComparison.Ordinal))
                {
                    return;
                }

                _expirationDateMmyy = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Public setter, unlike most display properties here, so it can be replaced from outside
        /// the class.
        /// </summary>
        public IAddress PropertyAddress2
        {
            get => _propertyAddress2;
            set
            {
                if (Equals(_propertyAddress2, value))
                {
                    return;
                }

                _propertyAddress2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Overrides the base property with its own backing field; only this class and derived
        /// classes can assign it.
        /// </summary>
        public override string PropertyAddress
        {
            get => _propertyAddress;
            protected set
            {
                if (string.Equals(_propertyAddress, value, StringComparison.Ordinal))
                {
                    return;
                }

                _propertyAddress = value;
                OnPropertyChanged();
            }
        }

        public override string PropertyCity
        {
            get => _propertyCity;
            protected set
            {
                if (string.Equals(_propertyCity, value, StringComparison.Ordinal))
                {
                    return;
                }

                _propertyCity = value;
                OnPropertyChanged();
            }
        }

        public override string PropertyState
        {
            get => _propertyState;
            protected set
            {
                if (string.Equals(_propertyState, value, StringComparison.Ordinal))
                {
                    return;
                }

                _propertyState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the raw property zip; unlike the billing zip, no hyphen is inserted into it.
        /// </summary>
        public override string PropertyZip
        {
            get => _propertyZip;
            protected set
            {
                if (string.Equals(_propertyZip, value, StringComparison.Ordinal))
                {
                    return;
                }

                _propertyZip = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Left unchanged for credit card payments and for customers where IsAiCustomer is false,
        /// because the generation block only covers the IsAiCustomer eCheck case.
        /// </summary>
        public string FinalAuthorizationText
        {
            get => _finalAuthorizationText;
            private set
            {
                if (string.Equals(_finalAuthorizationText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _finalAuthorizationText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Public setter, assigned from the payment service before initialization; its value
        /// decides where the eCheck fee comes from.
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
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Taken from the config details after initialization, so views bound to it update only
        /// after InitializeValues has finished.
        /// </summary>
        public bool IsSubLedgerEnabled
        {
            get => _isSubLedgerEnabled;
            set
            {
                if (_isSubLedgerEnabled == value)
                {
                    return;
                }

                _isSubLedgerEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Replaced with a new collection each time the subledger path runs, so the view rebinds to
        /// a fresh list and does not receive item-by-item change events.
        /// </summary>
        public ObservableCollection<SubledgerPayment> PaymentDetails
        {
            get => _paymentDetails;
            set
            {
                if (Equals(_paymentDetails, value))
                {
                    return;
                }

                _paymentDetails = value;
                OnPropertyChanged();
            }
        }
    }
}
