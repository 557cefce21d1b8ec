/*
 * Backs an e-check entry form: the user enters routing and account numbers, each with a
 * confirmation field, and an optional business name. Constructor-time validation rules drive
 * IsSubmitEnabled. Navigating to the page fresh loads the payment data and the IsAiCustomer flag,
 * then fills the account-type list. Moving to verification copies the entries into the cached
 * payment message in PaymentsCache and attaches a convenience fee from one of three fee sources.
 * The submit delegate builds an ECheckRequestModel from that cached message, saves it, and writes
 * the confirmation number and masked account digits back into the cache; on failure it sets
 * BadResult and returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.Validation;
using SelviRo.Payments.DTOs;
using SelviRo.Payments.Localization;
using SelviRo.Payments.Models;
using SelviRo.Payments.Models.ECheck;
using SelviRo.Payments.Models.Payabli;
using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Payments.ViewModels.Core.Messages;
using Prism.Navigation;
using Xamarin.Essentials;

namespace SelviRo.Payments.ViewModels
{
    /// <summary>
    /// Keeps the form state in ValidatableObject fields. The payment in progress lives in
    /// PaymentsCache.PaymentDetailMessage, which GoToVerificationPageAsync fills in and the submit
    /// delegate reads back.
    /// </summary>
    public class ECheckDetailViewModel : DetailViewModelBase , IECheckDetailViewModel
    {
        /// <summary>
        /// Used only by CalculateFee, for payments whose IsPayabli flag is set.
        /// </summary>
        private readonly IPayabliService _payabliService;
        /// <summary>
        /// Filled on a fresh navigation; InitializeValues reads its AccountTypes.
        /// </summary>
        private PaymentResponseModel _paymentResponseModel;
        /// <summary>
        /// Rules and validation handlers are attached here, so the entry fields validate before
        /// OnOnNavigatedTo has loaded any data.
        /// </summary>
        public ECheckDetailViewModel(IPaymentService paymentService, Config.Services.IConfigService configService, IPayabliService payabliService)
            : base(paymentService, configService) {
            _payabliService = payabliService;
            InitializeViewModelProperties();
        }

        /// <summary>
        /// Takes the text after the first '|' when the input starts with "confirmation|"; for
        /// example "confirmation|AB12" gives "AB12" and "confirmation|AB12|x" also gives "AB12".
        /// Any other string comes back unchanged.
        /// </summary>
        protected
            string GetConfirmationNumber(string result) {
            if (!result.StartsWith("confirmation|")) {
                return result;
            }

            string[] confarray = result.Split('|');
            var _confirmationNumber = confarray[1];
            return _confirmationNumber;
        }

        /// <summary>
        /// The form counts as dirty when any primary field holds text; the confirmation fields are
        /// not checked. The business name only counts while ShowBusinessName is true.
        /// </summary>
        protected override bool GetIsDirty() {
            if (this.ShowBusinessName) {
                return !IsIt.NullOrEmpty(this.RoutingNumber.Value)
                       || !IsIt.NullOrEmpty(this.BankAccountNumber.Value)
                       || !IsIt.NullOrEmpty(this.ValidatableBusinessName.Value);
            }

            return !IsIt.NullOrEmpty(this.RoutingNumber.Value)
                   || !IsIt.NullOrEmpty(this.BankAccountNumber.Value);
        }

        /// <summary>
        /// Routing numbers starting with "5" take the error branch and never reach verification.
        /// Any other value is copied into the cached message, gets a fee, and then moves on.
        /// </summary>
        protected override async Task GoToVerificationPageAsync() {
            if (!this.RoutingNumber.Value.StartsWith("5")) {
                IPaymentDetailMessage paymentDetailMessage = PaymentsCache.PaymentDetailMessage;

                // When the cached message is not an e-check message, nothing is copied and no fee
                // is set, but navigation at the end still happens.
                if (paymentDetailMessage is IECheckPaymentMessage payment) {
                    payment.PayAssessmentBalance = this.PayAssessmentBalance;
                    payment.BankAccountNumber = this.BankAccountNumber.Value;
                    payment.BankAccountType = BankAccountType;
                    payment.RoutingNumber = this.RoutingNumber.Value;
                    if (ShowBusinessName) {
                        payment.BillingAddress.BillingName = ValidatableBusinessName.Value;
                    }

                    // Recurring payments with the e-check fee waived skip fee lookup and go
                    // straight to verification, keeping whatever ConvenienceFee the message
                    // already had.
                    if (payment.Frequency == Enums.PaymentFrequency.Recurring &&
                        payment is IRecurringPaymentMessage recurringPayment && recurringPayment.IsECheckFeeWaived) {
                        await base.GoToVerificationPageAsync();
                        return;
                    }

                    if (payment.IsPayabli) {
                        // A false result stops navigation here; CalculateFee has already passed
                        // the error to the exception handler.
                        if (!await CalculateFee(payment)) {
                            return;
                        }
                    } else {
                        // Outside the IsPayabli path, IsAiCustomer selects the fee source:
                        // one-time or recurring IsAiCustomer fee calls, or the RevoPay fee call.
                        if (IsAiCustomer) {
                            ConvenienceFeeResponseDTO cFee = null;
                            if (payment.Frequency == SelviRo.Payments.ViewModels.Enums.PaymentFrequency.OneTime)
                            {
                                cFee = await PaymentService.GetOneTimeAiECheckFee(payment.PaymentAmount);
                            }
                            else
                            {
                                cFee = await PaymentService.GetRecurringAiECheckFee(payment.PaymentAmount);
                            }
                        
                            // Both fee sources write ConvenienceFee as a double and record
                            // FeeSetupId; the submit request later sends these back with the
                            // payment.
                            payment.ConvenienceFee = cFee.ConvenienceFee.ToDouble();
                            payment.FeeSetupId = cFee.FeeSetupId;
                        }
                        else {
                            // The "EC" type code is passed as is to GetRevoPayFee.
                            IRevoPayFeeModel cFee = await PaymentService.GetRevoPayFee(payment.PaymentAmount, "EC");
                            payment.ConvenienceFee = cFee.Fee.ToDouble();
                            payment.FeeSetupId = cFee.FeeSetupId;
                        }
                    }
                }

                await base.GoToVerificationPageAsync();
            }
            else {
                // Both routing fields are cleared after the message so that neither the rejected
                // number nor its confirmation stays on screen.
                await this.DialogService.ShowErrorMessage(
                    "You have entered an invalid Bank Routing Number. Please enter valid Bank Routing Number",
                    null);
                RoutingNumber.Value = "";
                ConfirmRoutingNumber.Value = "";
            }
        }

        /// <summary>
        /// Submit stays disabled while a call is running, and until every required field has been
        /// edited and has passed validation.
        /// </summary>
        public override bool IsSubmitEnabled => !this.IsBusy && IsFormValid();

        /// <summary>
        /// The returned delegate reads the payment from PaymentsCache rather than from its
        /// argument. It returns the updated cached message on success and null otherwise, with
        /// BadResult set on the error path.
        /// </summary>
        protected override Func<IPaymentMessage, Task<IPaymentMessage>> GetSubmitFunc() {
            return async paymentMessage => {
                // Created before the try block so the catch block can read its message lists even
                // when SaveECheckPayment throws before assigning a result.
                var response = new ECheckPaymentResponseModel();

                try {
                    if (PaymentsCache.PaymentDetailMessage is IECheckPaymentMessage payment) {
                        // When IsBillingSameAsProperty is true, address, city, state and zip come
                        // from the property header values; BillingAddress1 always takes the
                        // entered billing address. Fee uses "F" formatting, so a fee of 2.5 is
                        // sent as "2.50". The phone is sent unmasked.
                        var eCheckRequestModel = new ECheckRequestModel {
                            PayAssessmentBalanceCheckBoxChecked = payment.PayAssessmentBalance,
                            PayCurrentBalanceCheckBoxChecked = payment.PayCurrentBalance,
                            Account = null,
                            AccountNumber = BankAccountNumber.Value,
                            AccountType = BankAccountType.AccountTypeID.ToString(),
                            Amount = payment.TotalAmount,
                            AssocCode = null,
                            BillingAddress = payment.IsBillingSameAsProperty ? this.HeaderPropertyAddress : payment.BillingAddress.Address,
                            BillingAddress1 = payment.BillingAddress.Address,
                            City = payment.IsBillingSameAsProperty ? this.PropertyCity : payment.BillingAddress.City,
                            ConfirmAccountNumber = ConfirmBankAccountNumber.Value,
                            ConfirmationNumber = null,
                            CustomerId = payment.CustomerId,
                            Day = null,
                            Email = payment.BillingAddress.Email,
                            Fee = payment.ConvenienceFee.ToString("F"),
                            FeeSetupId = payment.FeeSetupId,
                            FirstName = payment.FirstName,
                            IPAddress = AppCache.CurrentUserVerificationDTO.IPAddress,
                            LastName = payment.LastName,
                            PaymentAction = null,
                            PaymentId = null,
                            PaymentType = null,
                            Phone = payment.BillingAddress.Phone.GetUnmaskedPhoneNumber(),
                            RoutingNumber = RoutingNumber.Value,
                            State = payment.IsBillingSameAsProperty ? this.PropertyState : payment.BillingAddress.State,
                            SubledgerPayments = payment.SubledgerPayments,
                            TokenId = null,
                            UserAuditLogID = null,
                            UserVerficationDTO = AppCache.CurrentUserVerificationDTO,
                            Zip = payment.IsBillingSameAsProperty ? this.PropertyZip : payment.BillingAddress.Zip,
                            IsPayabli = payment.IsPayabli,
                            IsAiCustomer = this.IsAiCustomer,

                        };

                        // Sends the request to the payment service; the success check below is
                        // done by the service, cast to ServiceBase.
                        response = await PaymentService.SaveECheckPayment(eCheckRequestModel);

                        if (((ServiceBase) PaymentService).GetIfRequestWasSuccessful(response)) {
                            var confirmationNumber = response.ConfirmationNumber;

                            // A successful response without a confirmation number returns null
                            // without throwing, so BadResult is left untouched in that case.
                            if (IsIt.NullOrEmpty(confirmationNumber)) {
                                return null;
                            }

                            eCheckRequestModel.ConfirmationNumber = confirmationNumber;

                            // The confirmation data is written into the same cached message
                            // object, which is stored back and returned as the result.
                            IPaymentDetailMessage paymentDetailMessage = PaymentsCache.PaymentDetailMessage;
                            ((IECheckPaymentMessage) paymentDetailMessage).ConfirmationNumber = confirmationNumber;

                            ((IECheckPaymentMessage) paymentDetailMessage).ConfirmationAccountLastFour =
                                (IsIt.NullOrEmpty(eCheckRequestModel.AccountNumber) ||
                                 eCheckRequestModel.AccountNumber.Length < 4)
                                    ? "XXXX"
                                    : "XXXX-" +
                                      eCheckRequestModel.AccountNumber.Substring(
                                          eCheckRequestModel.AccountNumber.Length - 4);

                            PaymentsCache.PaymentDetailMessage = paymentDetailMessage;

                            return (IECheckPaymentMessage) PaymentsCache.PaymentDetailMessage;
                        }
                    }

                    // Picks the error text. If the response says Saved, or has no Message, the
                    // service pulls a validation message from the response; otherwise
                    // response.Message is used directly.
                    var messageToThrow = response.Saved || IsIt.NullOrEmpty(response.Message)
                        ? ((ServiceBase) PaymentService).GetExceptionValidationMessageFromResponse(response)
                        : response.Message;

                    // Falls back to the IPaymentResponseModel message when neither source above
                    // produced any text.
                    if (IsIt.NullOrEmpty(messageToThrow) && response is IPaymentResponseModel paymentResponseModel &&
                        !IsIt.NullOrEmpty(paymentResponseModel.Message)) {
                        messageToThrow = paymentResponseModel.Message;
                    }

                    // Every unsuccessful path throws, including a cached message that is not an
                    // e-check message, so the catch block below does all error reporting.
                    throw new ApplicationException(messageToThrow);
                }
                catch (Exception exception) {
                    // Logs through the exception handler and passes the first validation message,
                    // if there is one, as the message to show.
                    this.ExceptionHandlingSvc.HandleException(
                        exception,
                        GetExceptionSource("VerificationViewModel", "OnSubmitTapped"),
                        message: IsIt.NullOrEmpty(response.ValidationMessages)
                            ? null
                            : response.ValidationMessages.First().Message);

                    // BadResult takes the first validation message, then the first exception
                    // message, then the plain response message, in that order of priority.
                    if (!IsIt.NullOrEmpty(response.ValidationMessages)) {
                        BadResult = response.ValidationMessages.First().Message;
                    }
                    else if (!IsIt.NullOrEmpty(response.ExceptionMessages)) {
                        BadResult = response.ExceptionMessages.First().Message;
                    }
                    else {
                        BadResult = response.Message;
                    }
                }

                // Reached only after the catch block, so null always means the payment was not
                // confirmed.
                return null;
            };
        }

        /// <summary>
        /// Asks the Payabli fee service for the fee and stores it on the payment. Returns true only
        /// when the service reports Status "1"; any other result goes to the exception handler and
        /// returns false.
        /// </summary>
        private async Task<bool> CalculateFee(IECheckPaymentMessage payment) {
            // PaymentAmount holds a code or an amount: PayCurrentBalance true gives "-1" even if
            // PayAssessmentBalance is also set, then PayAssessmentBalance gives "-2", and
            // otherwise PaymentAmount.ToString(), for example "125.5".
            var feerequest = new FeeRequest() {
                CustomerId = payment.CustomerId,
                PropertyId = AppCache.CurrentUserVerificationDTO.PropertyID,
                PaymentFrequency = payment.Frequency == SelviRo.Payments.ViewModels.Enums.PaymentFrequency.OneTime
                    ? "OneTime"
                    : "Recurring",
                PaymentType = "ECheck",
                PaymentAmount = payment.PayCurrentBalance == true
                    ? "-1"
                    : payment.PayAssessmentBalance == true
                        ? "-2"
                        : payment.PaymentAmount.ToString()
            };

            /*PaymentAmount (Calculation based on PayAssessmentBalance and PayCurrentBalance):
PayAssessmentBalance : -2,
PayCurrentBalance:-1, 
Actual amount to pay.*/

            var feeResponse = new FeeResponse();

            try {
                feeResponse = await _payabliService.Fee(feerequest);

                // Only Status "1" counts as success; the fee is parsed to double and FeeSetupId to
                // int before returning.
                if (feeResponse.Status == "1") {
                    payment.ConvenienceFee = feeResponse.Fee.ToDouble();
                    payment.FeeSetupId = Convert.ToInt32(feeResponse.FeeSetupId);
                    return true;
                }

                // Throws so that a non-success status goes to the same handler as a failed call,
                // along with the first Errors entry.
                throw new ApplicationException();
            }
            catch (Exception exception) {
                this.ExceptionHandlingSvc.HandleException(
                    exception,
                    GetExceptionSource("ECheckDetailViewModel", "CalculateFee"),
                    message: IsIt.NullOrEmpty(feeResponse.Errors)
                        ? null
                        : feeResponse.Errors.First());
            }

            // Re-checks the status so the result stays false after any handled failure.
            return feeResponse.Status == "1";
        }

        /// <summary>
        /// Writes each error to the console and shows them all, one per line, in a single dialog
        /// with the OK button text. Being async void, callers cannot await the dialog.
        /// </summary>
        private async void DisplayErrors(IEnumerable<string> errors) {
            StringBuilder errorText = new StringBuilder();
            foreach (string error in errors) {
                errorText.AppendLine(error);
                System.Console.WriteLine(error);
            }

            await this.DialogService.ShowNotification("Error", errorText.ToString(), StringResources.DialogOKButton);
        }

        /// <summary>
        /// Every listed field must be both valid and modified, so a field the user never touched
        /// keeps submit disabled. The business name is required only while ShowBusinessName is
        /// true.
        /// </summary>
        private bool IsFormValid() {
            if (this.ShowBusinessName) {
                return this.RoutingNumber.IsValid && this.RoutingNumber.IsModified &&
                       this.ConfirmRoutingNumber.IsValid && this.ConfirmRoutingNumber.IsModified &&
                       this.BankAccountNumber.IsValid && this.BankAccountNumber.IsModified &&
                       this.ConfirmBankAccountNumber.IsValid && this.ConfirmBankAccountNumber.IsModified &&
                       this.ValidatableBusinessName.IsValid && this.ValidatableBusinessName.IsModified;
            }

            return this.RoutingNumber.IsValid && this.RoutingNumber.IsModified &&
                   this.ConfirmRoutingNumber.IsValid && this.ConfirmRoutingNumber.IsModified &&
                   this.BankAccountNumber.IsValid && this.BankAccountNumber.IsModified &&
                   this.ConfirmBankAccountNumber.IsValid && this.ConfirmBankAccountNumber.IsModified;
        }

        /// <summary>
        /// Only a New navigation loads data, so coming back to the page keeps what the user
        /// entered. IsAiCustomer is awaited before InitializeValues because the account-type filter
        /// depends on it.
        /// </summary>
        protected override void OnOnNavigatedTo(INavigationParameters parameters) {
            if (parameters.GetNavigationMode().Equals(NavigationMode.New)) {
                MainThread.BeginInvokeOnMainThread(async () => {
                    try {
                        this.PaymentResponseModel = await this.PaymentService.GetPayment();
                        this.IsAiCustomer = await PaymentService.GetIsAiCustomer();
                        InitializeValues();
                    }
                    catch (Exception exception) {
                        this.ExceptionHandlingSvc.HandleException(exception,
                            GetExceptionSource("ECheckDetailViewModel", "OnOnNavigatedTo"));
                    }
                });
            }
        }

        /// <summary>
        /// Removes the validation handlers attached in InitializeViewModelProperties before base
        /// teardown; any exception is passed to the exception handler rather than rethrown.
        /// </summary>
        public override void Destroy() {
            try {
                this.RoutingNumber.OnValidated -= OnRoutingNumberValidated;
                this.ConfirmRoutingNumber.OnValidated -= OnEntryValidated;
                this.BankAccountNumber.OnValidated -= OnBankAccountNumberValidated;
                this.ConfirmBankAccountNumber.OnValidated -= OnEntryValidated;

                if (this.ShowBusinessName) {
                    this.ValidatableBusinessName.OnValidated -= OnEntryValidated;
                }

                base.Destroy();
            }
            catch (Exception exception) {
                this.ExceptionHandlingSvc.HandleException(exception,
                    GetExceptionSource("ECheckDetailViewModel", "Destroy"));
            }
        }

        /// <summary>
        /// Re-runs the confirmation check when the routing number changes, so a match or mismatch
        /// message stays current. This only happens once the confirmation field has been edited, so
        /// an empty confirmation does not show an early error.
        /// </summary>
        private void OnRoutingNumberValidated(EventArgs eventArgs) {
            if (this.ConfirmRoutingNumber.IsModified) {
                this.ConfirmRoutingNumber.Validate();
            }

            OnEntryValidated(eventArgs);
        }

        /// <summary>
        /// Does the same for the account number and its confirmation field.
        /// </summary>
        private void OnBankAccountNumberValidated(EventArgs eventArgs) {
            if (this.ConfirmBankAccountNumber.IsModified) {
                this.ConfirmBankAccountNumber.Validate();
            }

            OnEntryValidated(eventArgs);
        }

        /// <summary>
        /// Needs PaymentResponseModel and IsAiCustomer to be loaded first. Both BankAccountTypes
        /// and BankAccountTypes1 end up referring to the list from
        /// PaymentResponseModel.AccountTypes, so the RemoveAll below edits that list in place.
        /// </summary>
        protected virtual void InitializeValues() {
            this.PageTitle = GetPageTitle(PaymentStringResources.Payments_ECheck);
            this.SubmitButtonText = PaymentStringResources.Payments_SubmitPayment;
            this.BankAccountTypes = this.PaymentResponseModel.AccountTypes;

            this.BankAccountTypes1 = new List<AccountTypeModel>();
            this.BankAccountTypes1 = this.BankAccountTypes;

            if (!this.IsAiCustomer)
            {
                // When IsAiCustomer is false, account types with IDs 2 and 3 are removed, which
                // also keeps ShowBusinessName false for these customers.
                this.BankAccountTypes1.RemoveAll(r => r.AccountTypeID == 2 || r.AccountTypeID == 3);
                this.BankAccountTypes = new List<AccountTypeModel>();
                this.BankAccountTypes = this.BankAccountTypes1;
            }

            // Selects the first account type by default, which requires the list to have at least
            // one entry after filtering.
            this.BankAccountType = this.BankAccountTypes[0];

            // Shows the fee already stored on the cached e-check message, if there is one.
            if (PaymentsCache.PaymentDetailMessage is IECheckPaymentMessage paymentMessage &&
                !IsIt.NullOrEmpty(paymentMessage)) {
                    this.ConvenienceFee = paymentMessage.ConvenienceFee;
                }
        }

        /// <summary>
        /// Each primary field and its confirmation field both carry a ConfirmValidationRule over
        /// the same pair, so a mismatch shows on either field. Only the confirmation fields get the
        /// custom mismatch text.
        /// </summary>
        private void InitializeViewModelProperties() {
            this.RoutingNumber.Validations.Add(new NumericValidationRule());
            this.RoutingNumber.Validations.Add(new ConfirmValidationRule<string>(this.RoutingNumber,
                this.ConfirmRoutingNumber));
            this.RoutingNumber.Validations.Add(new RequiredStringValidationRule());
            this.RoutingNumber.OnValidated += OnRoutingNumberValidated;

            this.RoutingNumber.Validations.Add(new NumericValidationRule());

            this.ConfirmRoutingNumber.Validations.Add(new RequiredStringValidationRule());
            this.ConfirmRoutingNumber.Validations.Add(new ConfirmValidationRule<string>(this.RoutingNumber,
                this.ConfirmRoutingNumber, "Bank Routing Number Does Not Match"));
            this.ConfirmRoutingNumber.OnValidated += OnEntryValidated;

            this.BankAccountNumber.Validations.Add(new ConfirmValidationRule<string>(this.BankAccountNumber,
                this.ConfirmBankAccountNumber));
            this.BankAccountNumber.Validations.Add(new RequiredStringValidationRule());
            this.BankAccountNumber.OnValidated += OnBankAccountNumberValidated;

            this.ConfirmBankAccountNumber.Validations.Add(new RequiredStringValidationRule());
            this.ConfirmBankAccountNumber.Validations.Add(new ConfirmValidationRule<string>(this.BankAccountNumber,
                    this.ConfirmBankAccountNumber, "Account Number Does Not Match"));
            this.ConfirmBankAccountNumber.OnValidated += OnEntryValidated;

            this.ValidatableBusinessName.Validations.Add(new RequiredStringValidationRule());
            this.ValidatableBusinessName.OnValidated += OnEntryValidated;
        }

        /// <summary>
        /// Raises change notification only when a different object is assigned.
        /// </summary>
        private PaymentResponseModel PaymentResponseModel {
            get => this._paymentResponseModel;
            set {
                if (object.Equals(this._paymentResponseModel, value)) {
                    return;
                }

                this._paymentResponseModel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Created at field initialization so the constructor can attach rules and handlers before
        /// any binding happens.
        /// </summary>
        private ValidatableObject<string> _bankAccountNumber = new ValidatableObject<string>();
        private ValidatableObject<string> _confirmBankAccountNumber = new ValidatableObject<string>();
        private ValidatableObject<string> _confirmRoutingNumber = new ValidatableObject<string>();
        private ValidatableObject<string> _routingNumber = new ValidatableObject<string>();
        private List<AccountTypeModel> _bankAccountTypes;
        private ValidatableObject<string> _businessName = new ValidatableObject<string>();

        /// <summary>
        /// Each entry-field setter also notifies IsSubmitEnabled, because replacing the object
        /// changes what IsFormValid reads.
        /// </summary>
        public ValidatableObject<string> BankAccountNumber {
            get => this._bankAccountNumber;
            set {
                if (Equals(this._bankAccountNumber, value)) {
                    return;
                }

                _bankAccountNumber = value;
                this.OnPropertyChanged(nameof(this.IsSubmitEnabled)); this.OnPropertyChanged();
            }
        }

        public ValidatableObject<string> ConfirmBankAccountNumber {
            get => this._confirmBankAccountNumber;
            set {
                if (Equals(this._confirmBankAccountNumber, value)) {
                    return;
                }

                this._confirmBankAccountNumber = value;
                this.OnPropertyChanged(nameof(this.IsSubmitEnabled)); this.OnPropertyChanged();
            }
        }

        public ValidatableObject<string> ConfirmRoutingNumber {
            get => this._confirmRoutingNumber;
            set {
                if (Equals(this._confirmRoutingNumber, value)) {
                    return;
                }

                this._confirmRoutingNumber = value;
                this.OnPropertyChanged(nameof(this.IsSubmitEnabled)); this.OnPropertyChanged();
            }
        }

        public ValidatableObject<string> RoutingNumber {
            get => this._routingNumber;
            set {
                if (Equals(this._routingNumber, value)) {
                    return;
                }

                this._routingNumber = value;
                this.OnPropertyChanged(nameof(this.IsSubmitEnabled)); this.OnPropertyChanged();
            }
        }

        public List<AccountTypeModel> BankAccountTypes {
            get => _bankAccountTypes;
            set {
                if (Equals(this._bankAccountTypes, value)) {
                    return;
                }

                this._bankAccountTypes = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// True only for account types with ID 2 or 3, and false while no type is selected. It
        /// controls whether the business name counts in GetIsDirty, IsFormValid and the billing
        /// name.
        /// </summary>
        public bool ShowBusinessName {
            get => BankAccountType != null && (BankAccountType.AccountTypeID == 2 || BankAccountType.AccountTypeID == 3);
        }

        public ValidatableObject<string> ValidatableBusinessName
        {
            get => _businessName;
            set {
                if (Equals(this._businessName, value)) {
                    return;
                }

                this._businessName = value;
                this.OnPropertyChanged(nameof(this.IsSubmitEnabled));
                this.OnPropertyChanged(); 
            }
        }

        /// <summary>
        /// Backing fields for the working account-type list and the selected type.
        /// </summary>
        private List<AccountTypeModel> bankAccountTypes1;
        private AccountTypeModel bankAccountType;

        /// <summary>
        /// Working list used during the IsAiCustomer filtering in InitializeValues; after it runs,
        /// it refers to the same list as BankAccountTypes.
        /// </summary>
        public List<AccountTypeModel> BankAccountTypes1
        {
            get => bankAccountTypes1;
            set
            {
                if (object.Equals(this.bankAccountTypes1, value))
                {
                    return;
                }

                this.bankAccountTypes1 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Changing the type notifies ShowBusinessName and IsSubmitEnabled, since both are computed
        /// from the current selection.
        /// </summary>
        public AccountTypeModel BankAccountType
        {
            get => bankAccountType;
            set
            {
                if (object.Equals(this.bankAccountType, value))
                {
                    return;
                }

                this.bankAccountType = value;
                this.OnPropertyChanged(nameof(this.ShowBusinessName));
                this.OnPropertyChanged(nameof(this.IsSubmitEnabled));
                this.OnPropertyChanged();
            }
        }

        private bool _isAiCustomer;

        /// <summary>
        /// Set during a fresh navigation. It decides which account types are offered and which fee
        /// source is used outside the IsPayabli path, and it is sent with the e-check request.
        /// </summary>
        public bool IsAiCustomer
        {
            get => this._isAiCustomer;
            set
            {
                if (this._isAiCustomer == value)
                {
                    return;
                }

                this._isAiCustomer = value;
                this.OnPropertyChanged();
            }
        }
    }
}
