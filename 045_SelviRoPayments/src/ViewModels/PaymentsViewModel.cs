/*
 * Drives the payments tab: it loads the account header, payment options and current payment state,
 * and exposes which payment methods can be used and the commands that start them. When the view is
 * navigated to, OnNavigatedTo clears the shared PaymentsCache detail message, then loads options
 * and payment data on the main thread. Availability flags and commands are recomputed from Options
 * and PaymentResponseModel, and both setters raise change notices for every dependent property.
 * The commands go through GoTo, which either stores a fresh detail message in PaymentsCache for
 * the next page to read or opens an external URL in the browser.
 */
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.Models;
using Prism.Navigation;
using System.Threading.Tasks;
using SelviRo.Payments.ViewModels.Messages;
using Prism;
using Unity;
using Unity.Lifetime;
using static SelviRo.Core.Models.TabParentTypes;
using SelviRo.Payments.Localization;
using Xamarin.CommunityToolkit.Extensions;
using SelviRo.Config.Services;

namespace SelviRo.Payments.ViewModels
{
    public class PaymentsViewModel : ParentTabBaseViewModel, ITabParentViewModel<SelviRo.Core.Models.TabParentTypes.Payments>, IPaymentsViewModel, IPaymentsHeaderViewModel
    {
        #region Constructor

        IPaymentService _paymentService;
        IUserDataService _userDataService;

        public PaymentsViewModel(IPaymentService paymentService, IUserDataService userDataService, IConfigService configService) 
            : base(configService)
        {
            // Registers this instance with a container-controlled (singleton) lifetime, so later
            // resolutions of the Payments tab-parent interface return this same object rather than
            // a new view model.
            AppCache.AppContainer.RegisterInstance<ITabParentViewModel<SelviRo.Core.Models.TabParentTypes.Payments>>(
                this,
                new ContainerControlledLifetimeManager());

            _paymentService = paymentService;
            _userDataService = userDataService;

            //Clear out cache on initial view
            PaymentsCache.PaymentDetailMessage = null;
        }

        #endregion


        #region Actions      

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                //Clear out cache before every...navigate within tab
                PaymentsCache.PaymentDetailMessage = null;
#pragma warning disable
                // The loading work is queued on the main thread and not awaited, so
                // base.OnNavigatedTo below runs before options and payment data arrive. The outer
                // catch only sees errors raised while queuing, and the inner catch handles errors
                // from the loads.
                Device.BeginInvokeOnMainThread(async () =>
                {
#pragma warning restore
                    try
                    {
                        IsBusy = true;

                        // The header is reloaded from the user service only when the shown account
                        // differs from the verified account; a null account number on one side only
                        // counts as a difference.
                        if (!string.Equals(HeaderAccountNumber, AppCache.CurrentUserVerificationDTO?.AccountNumber, StringComparison.Ordinal))
                        {
                            // Builds the header from the user record. For example, street number
                            // 42 with address "Main St" shows "42 Main St". A street number of
                            // zero or less shows only the first address line.
                            var user = _userDataService.GetUser();

                            HeaderAccountNumber = user.AccountNumber;

                            HeaderPropertyAddress = user.PropertyStreetNumber > 0
                                ? $"{user.PropertyStreetNumber} {user.PropertyAddress1}"
                                : user.PropertyAddress1;
                        }

                        // Options is loaded before PaymentResponseModel. Every availability flag
                        // stays false until the payment response is also set, and each setter
                        // re-notifies the flags and commands.
                        Options = await _paymentService.GetPaymentOptions();
                        PaymentResponseModel = await _paymentService.GetPayment();
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(PaymentsViewModel),
                                                                                         nameof(OnNavigatedTo)),
                                                             true);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(PaymentsViewModel),
                                                                                 nameof(OnNavigatedTo)),
                                                     true);
            }
            base.OnNavigatedTo(parameters);
        }

        /// <summary>
        /// An empty or null url means in-app navigation: the factory's message is placed in
        /// PaymentsCache before NavigateAsync, so the target page can read it on arrival. Any other
        /// url opens in the system browser.
        /// </summary>
        private async Task GoTo(string path, string url, Func<IPaymentDetailMessage> getPaymentDetailMessage)
        {
            if (IsIt.NullOrEmpty(url))
            {
                PaymentsCache.PaymentDetailMessage = getPaymentDetailMessage();
                await NavigationService.NavigateAsync(path);
            }
            else
            {
                try
                {
                    await Browser.OpenAsync(uri: url, browserLaunchMode: BrowserLaunchMode.SystemPreferred);
                }
                catch (UriFormatException exception)
                {
                    // Only a malformed URI is handled here, and the message includes the offending
                    // url. Other exceptions from OpenAsync propagate to the calling command.
                    ExceptionHandlingSvc.HandleException(exception: exception,
                                                         source: nameof(PaymentsViewModel),
                                                         showMessage: true,
                                                         messageTitle: "Config Exception",
                                                         message: "Malformed URI: " + url);
                }
            }
        }

        #endregion


        /// <summary>
        /// Both header fields start from the verified user data when the view model is created, and
        /// the fields are null if there is no verified user yet.
        /// </summary>
        private string _propertyAddress = AppCache.CurrentUserVerificationDTO?.DisplayPropertyAddress;
        public string HeaderPropertyAddress
        {
            get { return _propertyAddress; }
            private set
            {
                if (string.Equals(_propertyAddress, value, StringComparison.Ordinal))
                    return;

                _propertyAddress = value;
                OnPropertyChanged(nameof(HeaderPropertyAddress));
            }
        }

        private string _accountNumber = AppCache.CurrentUserVerificationDTO?.AccountNumber;
        public string HeaderAccountNumber
        {
            get { return _accountNumber; }
            private set
            {
                if (string.Equals(_accountNumber, value, StringComparison.Ordinal))
                    return;

                _accountNumber = value;
                OnPropertyChanged(nameof(HeaderAccountNumber));
            }
        }

        /// <summary>
        /// A method is available when the options carry a URL for it, or when the options enable it
        /// and the payment response is not blocked. A URL therefore enables the method even when
        /// payments are blocked. No method is available before the payment response loads.
        /// </summary>
        public bool ECheckAvailable => PaymentResponseModel is not null && 
            (!string.IsNullOrWhiteSpace(Options.OneTimePaymentECheckURL)
                || (Options?.OneTimePaymentECheckAvailable == true && !PaymentResponseModel.IsPaymentBlocked));

        public bool CreditCardAvailable => PaymentResponseModel is not null && 
            (!string.IsNullOrWhiteSpace(Options.OneTimePaymentCreditCardURL)
                || (Options?.OneTimePaymentCreditCardAvailable == true && !PaymentResponseModel.IsPaymentBlocked));

        /// <summary>
        /// True if either recurring e-check or recurring credit card qualifies under the same
        /// URL-or-enabled-and-not-blocked rule.
        /// </summary>
        public bool RecurringAvailable => RecurringPaymentECheckAvailable || RecurringPaymentCreditCardAvailable;

        private bool RecurringPaymentECheckAvailable => PaymentResponseModel is not null && 
            (!string.IsNullOrWhiteSpace(Options.RecurringPaymentECheckURL)
                || (Options?.RecurringPaymentECheckAvailable == true && !PaymentResponseModel.IsPaymentBlocked));

        private bool RecurringPaymentCreditCardAvailable => PaymentResponseModel is not null &&
            (!string.IsNullOrWhiteSpace(Options.RecurringPaymentCreditCardURL)
                || (Options?.RecurringPaymentCreditCardAvailable == true && !PaymentResponseModel.IsPaymentBlocked));

        private PaymentOptionsModel _options;
        public PaymentOptionsModel Options
        {
            get { return _options; }
            set
            {
                // The equality check stops reassigning the same options from raising a burst of
                // notifications. The command properties are notified too, because a new Command or
                // null is created on each read.
                if (Equals(_options, value))
                    return;
                _options = value;
                OnPropertyChanged(nameof(ECheckAvailable));
                OnPropertyChanged(nameof(ECheckCommand));
                OnPropertyChanged(nameof(CreditCardAvailable));
                OnPropertyChanged(nameof(CreditCardCommand));
                OnPropertyChanged(nameof(RecurringPaymentECheckAvailable));
                OnPropertyChanged(nameof(RecurringAvailable));
                OnPropertyChanged(nameof(RecurringPaymentCreditCardAvailable));
                OnPropertyChanged(nameof(OneTimePaymentECheckURL));
                OnPropertyChanged(nameof(OneTimePaymentCreditCardURL));
                OnPropertyChanged(nameof(Options));
            }
        }

        private PaymentResponseModel _paymentResponse;
        private PaymentResponseModel PaymentResponseModel
        {
            get { return _paymentResponse; }
            set
            {
                if (Equals(_paymentResponse, value))
                    return;
                _paymentResponse = value;
                OnPropertyChanged(nameof(ECheckAvailable));
                OnPropertyChanged(nameof(ECheckCommand));
                OnPropertyChanged(nameof(CreditCardAvailable));
                OnPropertyChanged(nameof(CreditCardCommand));
                OnPropertyChanged(nameof(RecurringPaymentECheckAvailable));
                OnPropertyChanged(nameof(RecurringAvailable));
                OnPropertyChanged(nameof(RecurringPaymentCreditCardAvailable));
                OnPropertyChanged(nameof(PaymentResponseModel));
            }
        }

        /// <summary>
        /// The availability checks test the stored URL value for emptiness, while navigation uses
        /// this decrypted form.
        /// </summary>
        private string OneTimePaymentECheckURL => EncryptionService.Decrypt(Options?.OneTimePaymentECheckURL);
        private string OneTimePaymentCreditCardURL => EncryptionService.Decrypt(Options?.OneTimePaymentCreditCardURL);

        public SelviRo.Core.Models.TabIdentifiers TabId => BaseTabType.ParentTab;

        /// <summary>
        /// Returns null when e-check is unavailable, so a bound control gets no command. Each read
        /// creates a new Command. It opens the decrypted URL, or goes to GeneralInfoPage with a
        /// one-time e-check message when that URL is empty.
        /// </summary>
        public Command ECheckCommand => ECheckAvailable == false ? null :
            new Command(async () =>
            {
                await GoTo("GeneralInfoPage", OneTimePaymentECheckURL, () => new ECheckPaymentMessage { Frequency = Enums.PaymentFrequency.OneTime});
            });

        public Command CreditCardCommand => CreditCardAvailable == false ? null :
            new Command(async () =>
            {
                await GoTo("GeneralInfoPage", OneTimePaymentCreditCardURL, () => new CreditCardPaymentMessage { Frequency = Enums.PaymentFrequency.OneTime });
            });

        /// <summary>
        /// Never null and always passes a null url, so this command always navigates in-app with a
        /// recurring e-check message, whatever the availability flags say.
        /// </summary>
        public Command RecurringPaymentsCommand =>
            new Command(async () =>
            {
                await GoTo("RecurringPaymentsPage", null, () => new ECheckPaymentMessage { Frequency = Enums.PaymentFrequency.Recurring });
            });

        public ICommand OnAddAccountTapped =>
            new Command(() =>
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // IsBusy is reset in finally even if navigation fails. Exceptions are not
                    // caught here.
                    try
                    {
                        IsBusy = true;
                        await NavigationService.NavigateAsync(await GetAddAccountPageName());
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }));
    }
}
