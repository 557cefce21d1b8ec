/*
 * A base view model for payment screens. On each navigation it checks that the signed-in account
 * still matches, copies the cached payment details into bindable fields (only on new navigation),
 * and then calls the subclass hook. The amount, fee and balance-flag properties raise
 * notifications for the totals and formatted strings that depend on them, so the view refreshes as
 * any one changes. Cancel, back, add-account and submit commands set IsBusy around their work on
 * the main thread. Subclasses supply the page-specific navigation step, the submit action, the
 * dirty check and whether submit is enabled.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using SelviRo.Payments.Localization;
using SelviRo.Payments.Models;
using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Enums;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels.Core
{
    /// <summary>
    /// Subclasses must implement OnOnNavigatedTo and OnOnSubmitTapped, and may override GetIsDirty,
    /// IsSubmitEnabled and OnOnCancelTapped.
    /// </summary>
    public abstract class PaymentViewModelBase : ViewModelBase, IPaymentViewModel, IPropertyAddressViewModel, IPaymentOptionsViewModel
    {
        /// <summary>
        /// Kept for subclasses; nothing in this class calls it.
        /// </summary>
        protected readonly IPaymentService PaymentService;

        /// <summary>
        /// Holds the account number seen on the first navigation to this instance, so later
        /// navigations compare against that first value.
        /// </summary>
        private string _shownAccountNumber;

        protected PaymentViewModelBase(IPaymentService paymentService, IConfigService configService) : base(configService)
        {
            PaymentService = paymentService;
        }

        /// <summary>
        /// Sealed, so subclasses cannot replace this sequence; they add their own work through
        /// OnOnNavigatedTo, which runs last.
        /// </summary>
        public sealed override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            try
            {
                // If the signed-in account has changed since this screen was first shown, return to the
                // root. The check does not stop the rest of this method, so values still load
                // before the navigation runs.
                _shownAccountNumber = _shownAccountNumber ?? HeaderAccountNumber;
                // Because _shownAccountNumber is set only while it is null, every later visit
                // compares against the first account number. A null first value makes Equals
                // throw, and the catch below reports that exception.
                if (!_shownAccountNumber.Equals(AppCache.CurrentUserVerificationDTO.AccountNumber))
                {
                    TaskWrapper.Run(async () =>
                    {
                        await NavigationService.GoBackToRootAsync();
                    });
                }

                // Values are reloaded from PaymentsCache only on a new navigation. On any other
                // mode, such as returning to the page, the values already on screen are kept.
                if (parameters.GetNavigationMode() == NavigationMode.New)
                {
                    InitializeValues();
                }
                // Runs after initialization on every navigation mode, so the subclass hook sees
                // the loaded values.
                OnOnNavigatedTo(parameters);
            }
            catch (Exception e)
            {
                // Any exception here is reported with its message shown and is not rethrown,
                // including one from the subclass hook.
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource("PaymentViewModelBase", "OnNavigatedTo"), showMessage: true, message: e.Message);
            }
        }

        protected abstract void OnOnNavigatedTo(INavigationParameters parameters);

        /// <summary>
        /// Copies one snapshot of the cached payment details into the bindable properties; when the
        /// cache is empty, every property keeps its current value. Frequency, Type and
        /// AccountBalance have private setters, so this method is their only writer.
        /// </summary>
        private void InitializeValues()
        {
            IPaymentDetailMessage paymentDetails = PaymentsCache.PaymentDetailMessage;
            if (paymentDetails == null) { return; }
            PayAssessmentBalance = paymentDetails.PayAssessmentBalance;
            PayCurrentBalance = paymentDetails.PayCurrentBalance;

            Frequency = paymentDetails.Frequency;
            Type = paymentDetails.Type;
            AccountBalance = paymentDetails.AccountBalance;
            PaymentAmount = paymentDetails.PaymentAmount;
            ConvenienceFee = paymentDetails.ConvenienceFee;
            // BillingName is copied only when the billing address passes NullOrEmpty; otherwise
            // the previous name remains.
            if(!paymentDetails.BillingAddress.NullOrEmpty())
            {
                BillingName = paymentDetails.BillingAddress.BillingName;
            }

            // Each helper reads PaymentsCache again and applies its own null checks, so either one
            // can also be called on its own.
            InitializePropertyAddress();
            InitializeBillingAddress();
        }

        /// <summary>
        /// Re-evaluates the submit state once an entry has been validated. Failures are reported
        /// without showing a message.
        /// </summary>
        protected virtual void OnEntryValidated(EventArgs eventArgs)
        {
            try
            {
                RaisePropertyChanged(() => IsSubmitEnabled);
                // The OnSubmitTapped getter builds a new Command on each read. Raising this change
                // makes the binding fetch a fresh command, whose CanExecute reads IsSubmitEnabled
                // again.
                RaisePropertyChanged(() => OnSubmitTapped);
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource("PaymentViewModelBase", "OnEntryValidated"));
            }
        }

        private void InitializePropertyAddress()
        {
            IPaymentDetailMessage paymentDetails = PaymentsCache.PaymentDetailMessage;
            // A missing cache or property address leaves all property fields unchanged.
            if (paymentDetails == null || paymentDetails.PropertyAddress == null) { return; }
            IPropertyAddressModel propertyAddress = paymentDetails.PropertyAddress;
            if (!propertyAddress.NullOrEmpty())
            {
                PropertyName = propertyAddress.PropertyName;
                PropertyAddress = propertyAddress.Address;
                PropertyCity = propertyAddress.City;
                PropertyState = propertyAddress.State;
                PropertyZip = propertyAddress.Zip;
                PropertyEmail = propertyAddress.Email;
                PropertyPhone = propertyAddress.Phone;
                // For Address "12 Oak St", City "Springfield", State "IL" and Zip "62701", the
                // long form is "12 Oak St Springfield IL 62701" and LastAddress is "Springfield,IL
                // 62701", with no space after the comma. Null parts join as empty text.
                LongPropertyAddress = PropertyAddress + " " + PropertyCity + " " + PropertyState + " " + PropertyZip;
                PropertAdd1 = propertyAddress.DisplayPropertyAddress ?? "";
                // The "Unit " prefix is added whatever the unit number holds, so an empty number
                // still yields "Unit ".
                UnitAddress = "Unit " + propertyAddress.UnitNumber;
                LastAddress = PropertyCity + "," + PropertyState + " " + PropertyZip;
            }
        }

        /// <summary>
        /// Mirrors InitializePropertyAddress for the billing side, and also formats the zip code.
        /// </summary>
        private void InitializeBillingAddress()
        {
            IPaymentDetailMessage paymentDetails = PaymentsCache.PaymentDetailMessage;
            if (paymentDetails == null || paymentDetails.BillingAddress == null) { return; }
            IBillingAddressModel billingAddress = paymentDetails.BillingAddress;
            if (!billingAddress.NullOrEmpty())
            {
                BillingAddress = billingAddress.Address;
                BillingCity = billingAddress.City;
                BillingState = billingAddress.State;
                BillingEmail = billingAddress.Email;
                BillingPhone = billingAddress.Phone;
                // A zip of more than five characters gets a hyphen after the fifth, so "627011234"
                // becomes "62701-1234". Five or fewer characters are copied unchanged.
                if (billingAddress.Zip.Length > 5)
                {
                    BillingZip = billingAddress.Zip.Insert(5, "-");
                }
                else
                {
                    BillingZip = billingAddress.Zip;
                }
                // Built from the already formatted BillingZip, so both the long and last forms
                // carry the hyphenated zip.
                LongBillingAddress = BillingAddress + " " + BillingCity + " " + BillingState + " " + BillingZip;
                BillingPropertAdd1 = billingAddress.DisplayBillingAddress ?? "";
                BillingUnitAddress = "Unit " + billingAddress.UnitNumber;
                BillingLastAddress = BillingCity + "," + BillingState + " " + BillingZip;
            }
        }
        private bool _payAssessmentBalance;
        /// <summary>
        /// While true, PaymentAmount and TotalAmount both read as 0, and the formatted strings
        /// switch to resource text. That is why the setter notifies all of them and not only
        /// itself.
        /// </summary>
        public virtual bool PayAssessmentBalance
        {
            get { return _payAssessmentBalance; }
            set
            {
                if (_payAssessmentBalance == value) { return; }

                _payAssessmentBalance = value;
                OnPropertyChanged(nameof(PaymentAmount));
                OnPropertyChanged(nameof(TotalAmount));
                OnPropertyChanged(nameof(FormattedTotalAmount));
                OnPropertyChanged(nameof(FormattedPaymentAmount));
                OnPropertyChanged(nameof(PayAssessmentBalance));
            }
        }

        private bool _payCurrentBalance;
        /// <summary>
        /// This flag changes only the two formatted strings and leaves the numeric amounts as they
        /// are, so only those strings are notified.
        /// </summary>
        public virtual bool PayCurrentBalance
        {
            get { return _payCurrentBalance; }
            set
            {
                if (_payCurrentBalance == value) { return; }

                _payCurrentBalance = value;
                OnPropertyChanged(nameof(FormattedPaymentAmount));
                OnPropertyChanged(nameof(FormattedTotalAmount));
                OnPropertyChanged(nameof(PayCurrentBalance));
            }
        }

        /// <summary>
        /// Answers true for every payment screen derived from this class, unless a subclass
        /// overrides it again.
        /// </summary>
        public override bool SkipBaseGoBack()
        {
            return true;
        }

        /// <summary>
        /// Each read builds a new Command. The work is posted to the main thread, and the finally
        /// clears IsBusy even when the page-name lookup or the navigation throws.
        /// </summary>
        public ICommand OnAddAccountTapped => new Command(() => MainThread.BeginInvokeOnMainThread(async () =>
        {
            try
            {
                IsBusy = true;

                INavigationService navSvc = NavigationService;
                string navPath = await GetAddAccountPageName();
                await navSvc.NavigateAsync(navPath);
            }
            finally
            {
                IsBusy = false;
            }
        }));

        /// <summary>
        /// When nothing is dirty, it goes back one page without asking. Otherwise it asks for
        /// confirmation and goes back only on a true answer. It returns whether navigation
        /// happened.
        /// </summary>
        public override async Task<bool> GoBackButtonPressed()
        {
            bool shouldNavigateBack = !GetIsDirty();
            if (!shouldNavigateBack)
            {
                shouldNavigateBack = await DialogService.ShowMessage(PaymentStringResources.Recurring_SaveAlert, PaymentStringResources.Recurring_UnsavedChangeAlert,
                    StringResources.DialogYes, StringResources.DialogNo);
            }

            if (shouldNavigateBack)
            {
                await NavigationService.GoBackAsync();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Wraps OnOnCancelTapped in the same busy pattern as the add-account command, so an
        /// override still gets IsBusy handling.
        /// </summary>
        public ICommand OnCancelTapped => new Command(() => MainThread.BeginInvokeOnMainThread(async () =>
        {
            try
            {
                IsBusy = true;

                await OnOnCancelTapped();
            }
            finally
            {
                IsBusy = false;
            }
        }));

        /// <summary>
        /// CanExecute is IsSubmitEnabled, which is false in this base class. IsBusy is set at once,
        /// before the post, so the busy state shows without waiting for the main thread. It is set
        /// again inside, and the finally clears it when the submit ends or throws.
        /// </summary>
        public ICommand OnSubmitTapped => new Command(() =>
        {
            IsBusy = true;
            MainThread.BeginInvokeOnMainThread(async () =>
        {
            try
            {
                IsBusy = true;

                await OnOnSubmitTapped();
            }
            finally
            {
                IsBusy = false;
            }
        });
        }, () => IsSubmitEnabled);

        /// <summary>
        /// Called on the main thread with IsBusy already true. An exception thrown here passes out
        /// of the posted lambda once the finally has reset IsBusy.
        /// </summary>
        protected abstract Task OnOnSubmitTapped();

        /// <summary>
        /// Uses the same confirmation as GoBackButtonPressed, but on confirmation it returns to the
        /// navigation root rather than one page back.
        /// </summary>
        protected virtual async Task OnOnCancelTapped()
        {
            bool shouldCancel = !GetIsDirty();
            if (!shouldCancel)
            {
                shouldCancel = await DialogService.ShowMessage(PaymentStringResources.Recurring_SaveAlert, PaymentStringResources.Recurring_UnsavedChangeAlert,
                    StringResources.DialogYes, StringResources.DialogNo);
            }

            if (shouldCancel)
            {
                await NavigationService.GoBackToRootAsync();
            }
        }

        /// <summary>
        /// In the base class nothing is ever dirty, so back and cancel skip the confirmation unless
        /// a subclass overrides this.
        /// </summary>
        protected virtual bool GetIsDirty()
        {
            return false;
        }

        /// <summary>
        /// Both header values are read live from AppCache on every access and are not stored.
        /// </summary>
        public string HeaderPropertyAddress => AppCache.CurrentUserVerificationDTO.DisplayPropertyAddress;
        /// <summary>
        /// OnNavigatedTo captures this value on the first visit for the account-change check.
        /// </summary>
        public string HeaderAccountNumber => AppCache.CurrentUserVerificationDTO.AccountNumber;

        private string _pageTitle;
        public string PageTitle
        {
            get { return _pageTitle; }
            protected set 
            {
                // An ordinal comparison; an equal value, including null replacing null, raises no
                // notification. The other string properties below follow the same rule.
                if (string.Equals(_pageTitle, value, StringComparison.Ordinal)) { return; }
                _pageTitle = value;
                OnPropertyChanged(nameof(PageTitle));
            }
        }

        /// <summary>
        /// Starts with the resource text; subclasses can relabel the button through the protected
        /// setter.
        /// </summary>
        private string _submitButtonText = PaymentStringResources.Payments_SubmitPayment;
        public string SubmitButtonText
        {
            get { return _submitButtonText; }
            protected set 
            {
                if (string.Equals(_submitButtonText, value, StringComparison.Ordinal)) { return; }
                _submitButtonText = value;
                OnPropertyChanged(nameof(SubmitButtonText));
            }
        }

        private string _cancelButtonText = PaymentStringResources.Payments_Cancel;
        public string CancelButtonText
        {
            get { return _cancelButtonText; }
            protected set 
            {
                if (string.Equals(_cancelButtonText, value, StringComparison.Ordinal)) { return; }
                _cancelButtonText = value;
                OnPropertyChanged(nameof(CancelButtonText));
            }
        }

        private string _billingName;
        public string BillingName
        {
            get { return _billingName; }
            protected set 
            {
                if (string.Equals(_billingName, value, StringComparison.Ordinal)) { return; }
                _billingName = value;
                OnPropertyChanged(nameof(BillingName));
            }
        }

        private string _billingAddress;
        public virtual string BillingAddress
        {
            get { return _billingAddress; }
            protected set 
            {
                if (string.Equals(_billingAddress, value, StringComparison.Ordinal)) { return; }
                _billingAddress = value;
                OnPropertyChanged(nameof(BillingAddress));
            }
        }

        private string _billingCity;
        public virtual string BillingCity
        {
            get { return _billingCity; }
            protected set 
            {
                if (string.Equals(_billingCity, value, StringComparison.Ordinal)) { return; }
                _billingCity = value;
                OnPropertyChanged(nameof(BillingCity));
            }
        }

        private string _billingState;
        public virtual string BillingState
        {
            get { return _billingState; }
            protected set 
            {
                if (string.Equals(_billingState, value, StringComparison.Ordinal)) { return; }
                _billingState = value;
                OnPropertyChanged(nameof(BillingState));
            }
        }

        private string _billingZip;
        public virtual string BillingZip
        {
            get { return _billingZip; }
            protected set 
            {
                if (string.Equals(_billingZip, value, StringComparison.Ordinal)) { return; }
                _billingZip = value;
                OnPropertyChanged(nameof(BillingZip));
            }
        }

        private string _billingEmail;
        public string BillingEmail
        {
            get { return _billingEmail; }
            protected set 
            {
                if (string.Equals(_billingEmail, value, StringComparison.Ordinal)) { return; }
                _billingEmail = value;
                OnPropertyChanged(nameof(BillingEmail));
            }
        }

        private string _billingPhone;
        public string BillingPhone
        {
            get { return _billingPhone; }
            protected set 
            {
                if (string.Equals(_billingPhone, value, StringComparison.Ordinal)) { return; }
                _billingPhone = value;
                OnPropertyChanged(nameof(BillingPhone));
            }
        }

        private string _additionalBillingInfo;
        public string AdditionalBillingInfo
        {
            get { return _additionalBillingInfo; }
            // Unlike the other text fields, this setter is public so a binding can write back to
            // it. The cache never fills it.
            set
            {
                if (string.Equals(_additionalBillingInfo, value, StringComparison.Ordinal)) { return; }

                _additionalBillingInfo = value;
                OnPropertyChanged(nameof(AdditionalBillingInfo));
            }
        }

        private string _propertyName;
        public string PropertyName
        {
            get { return _propertyName; }
            protected set 
            {
                if (string.Equals(_propertyName, value, StringComparison.Ordinal)) { return; }
                _propertyName = value;
                OnPropertyChanged(nameof(PropertyName));
            }
        }

        private string _propertyAddress;
        public virtual string PropertyAddress
        {
            get { return _propertyAddress; }
            protected set 
            {
                if (string.Equals(_propertyAddress, value, StringComparison.Ordinal)) { return; }
                _propertyAddress = value;
                OnPropertyChanged(nameof(PropertyAddress));
            }
        }

        private string _longBillingAddress;
        public string LongBillingAddress
        {
            get { return _longBillingAddress; }
            protected set 
            {
                if (string.Equals(_longBillingAddress, value, StringComparison.Ordinal)) { return; }
                _longBillingAddress = value;
                OnPropertyChanged(nameof(LongBillingAddress));
            }
        }
        private string _longPropertyAddress;
        public string LongPropertyAddress
        {
            get { return _longPropertyAddress; }
            protected set 
            {
                if (string.Equals(_longPropertyAddress, value, StringComparison.Ordinal)) { return; }
                _longPropertyAddress = value;
                OnPropertyChanged(nameof(LongPropertyAddress));
            }
        }
        private string _lastAddress;
        public string LastAddress
        {
            get { return _lastAddress; }
            protected set 
            {
                if (string.Equals(_lastAddress, value, StringComparison.Ordinal)) { return; }
                _lastAddress = value;
                OnPropertyChanged(nameof(LastAddress));
            }
        }

        private string _propertAdd1;
        public string PropertAdd1
        {
            get { return _propertAdd1; }
            protected set 
            {
                if (string.Equals(_propertAdd1, value, StringComparison.Ordinal)) { return; }
                _propertAdd1 = value;
                OnPropertyChanged(nameof(PropertAdd1));
            }
        }
        private string _unitAddress;
        public string UnitAddress
        {
            get { return _unitAddress; }
            protected set 
            {
                if (string.Equals(_unitAddress, value, StringComparison.Ordinal)) { return; }
                _unitAddress = value;
                OnPropertyChanged(nameof(UnitAddress));
            }
        }
        private string _billingLastAddress;
        public string BillingLastAddress
        {
            get { return _billingLastAddress; }
            protected set 
            {
                if (string.Equals(_billingLastAddress, value, StringComparison.Ordinal)) { return; }
                _billingLastAddress = value;
                OnPropertyChanged(nameof(BillingLastAddress));
            }
        }

        private string _billingPropertAdd1;
        public string BillingPropertAdd1
        {
            get { return _billingPropertAdd1; }
            protected set 
            {
                if (string.Equals(_billingPropertAdd1, value, StringComparison.Ordinal)) { return; }
                _billingPropertAdd1 = value;
                OnPropertyChanged(nameof(BillingPropertAdd1));
            }
        }
        private string _billingUnitAddress;
        public string BillingUnitAddress
        {
            get { return _billingUnitAddress; }
            protected set 
            {
                if (string.Equals(_billingUnitAddress, value, StringComparison.Ordinal)) { return; }
                _billingUnitAddress = value;
                OnPropertyChanged(nameof(BillingUnitAddress));
            }
        }

        private string _propertyCity;
        public virtual string PropertyCity
        {
            get { return _propertyCity; }
            protected set 
            {
                if (string.Equals(_propertyCity, value, StringComparison.Ordinal)) { return; }
                _propertyCity = value;
                OnPropertyChanged(nameof(PropertyCity));
            }
        }

        private string _propertyState;
        public virtual string PropertyState
        {
            get { return _propertyState; }
            protected set 
            {
                if (string.Equals(_propertyState, value, StringComparison.Ordinal)) { return; }
                _propertyState = value;
                OnPropertyChanged(nameof(PropertyState));
            }
        }

        private string _propertyZip;
        public virtual string PropertyZip
        {
            get { return _propertyZip; }
            protected set 
            {
                if (string.Equals(_propertyZip, value, StringComparison.Ordinal)) { return; }
                _propertyZip = value;
                OnPropertyChanged(nameof(PropertyZip));
            }
        }

        private string _propertyPhone;
        public string PropertyPhone
        {
            get { return _propertyPhone; }
            protected set 
            {
                if (string.Equals(_propertyPhone, value, StringComparison.Ordinal)) { return; }
                _propertyPhone = value;
                OnPropertyChanged(nameof(PropertyPhone));
            }
        }

        private string _propertyEmail;
        public string PropertyEmail
        {
            get { return _propertyEmail; }
            protected set 
            {
                if (string.Equals(_propertyEmail, value, StringComparison.Ordinal)) { return; }
                _propertyEmail = value;
                OnPropertyChanged(nameof(PropertyEmail));
            }
        }

        /// <summary>
        /// False here, so the submit command stays disabled unless a subclass overrides this.
        /// </summary>
        public virtual bool IsSubmitEnabled => false;

        private double _accountBalance;
        public double AccountBalance
        {
            get { return _accountBalance; }
            // Only InitializeValues writes it; the formatted balance is notified along with it.
            private set 
            { 
                if (_accountBalance == value) { return; }
                _accountBalance = value;
                OnPropertyChanged(nameof(FormattedAccountBalance));
                OnPropertyChanged(nameof(AccountBalance));
            }
        }

        private double _convenienceFee;
        public double ConvenienceFee
        {
            get { return _convenienceFee; }
            protected set 
            { 
                if (_convenienceFee == value) { return; }
                _convenienceFee = value;
                OnPropertyChanged(nameof(TotalAmount));
                OnPropertyChanged(nameof(FormattedTotalAmount));
                OnPropertyChanged(nameof(FormattedConvenienceFee));
                OnPropertyChanged(nameof(ConvenienceFee));
            }
        }

        private double _paymentAmount;
        public double PaymentAmount
        {
            // The stored amount is kept while PayAssessmentBalance hides it. With 50 stored,
            // turning the flag on reads 0, and turning it off reads 50 again.
            get { return PayAssessmentBalance ? 0 : _paymentAmount; }
            protected set 
            { 
                if (_paymentAmount == value) { return; }
                _paymentAmount = value;
                OnPropertyChanged(nameof(TotalAmount));
                OnPropertyChanged(nameof(FormattedTotalAmount));
                OnPropertyChanged(nameof(FormattedPaymentAmount));
                OnPropertyChanged(nameof(PaymentAmount));
            }
        }

        /// <summary>
        /// With a fee of 2.50 and a payment of 50, the total is 52.50; with PayAssessmentBalance
        /// set, it is 0. PayCurrentBalance does not change the numeric total.
        /// </summary>
        public double TotalAmount => PayAssessmentBalance ? 0 : (ConvenienceFee + PaymentAmount);

        public string FormattedAccountBalance => AccountBalance.ToCurrency();
        public string FormattedConvenienceFee => ConvenienceFee.ToCurrency();
        /// <summary>
        /// The assessment flag takes precedence over the current-balance flag. When both are true,
        /// the assessment text is shown.
        /// </summary>
        public string FormattedPaymentAmount => PayAssessmentBalance ? PaymentStringResources.Recurring_AssessmentDate :
            (PayCurrentBalance ? PaymentStringResources.Recurring_BalanceDate : PaymentAmount.ToCurrency());
        /// <summary>
        /// Uses the same precedence as FormattedPaymentAmount; subclasses may override it.
        /// </summary>
        public virtual string FormattedTotalAmount => PayAssessmentBalance ? PaymentStringResources.Payments_PayAssessmentBalanceFormattedTotalAmount2 :
            (PayCurrentBalance ? PaymentStringResources.Payments_PayCurrentBalanceFormattedTotalAmount : TotalAmount.ToCurrency());

        /// <summary>
        /// ECheck is the default until the cached details supply a type.
        /// </summary>
        private PaymentType _type = PaymentType.ECheck;
        public PaymentType Type
        {
            get => _type;
            private set
            {
                if (_type == value) { return; }
                _type = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        /// <summary>
        /// Holds the enum's zero value until InitializeValues copies one from the cache.
        /// </summary>
        private PaymentFrequency _frequency;
        public PaymentFrequency Frequency
        {
            get { return _frequency; }
            private set 
            {
                if(_frequency == value) { return; }
                _frequency = value;
                OnPropertyChanged(nameof(Frequency));
            }
        }
    }
}
