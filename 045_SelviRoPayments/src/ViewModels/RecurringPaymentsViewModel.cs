/*
 * Shows the user's recurring payments and offers creating or editing one. On navigation it loads
 * payment options, the current payment and then the recurring list on a background task. The
 * options and payment setters raise notifications for every availability flag, since each flag
 * depends on both. The new e-check and credit card commands either open a configured external URL
 * in the browser or put a recurring payment message in PaymentsCache and navigate to
 * GeneralInfoPage. Editing opens RecurringECheckPaymentPage, except for Revo payments while
 * Payabli is enabled, which only get an alert.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using SelviRo.Payments.Localization;
using SelviRo.Payments.Models;
using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Enums;
using SelviRo.Payments.ViewModels.Messages;
using Prism.Common;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using SelviRo.Config.Services;
using StringResources = SelviRo.Core.Localization.StringResources;

namespace SelviRo.Payments.ViewModels
{
    public class RecurringPaymentsViewModel : ViewModelBase, IRecurringPaymentsViewModel
    {
        private readonly IPaymentService _paymentService;
        private readonly IRecurringPaymentService _recurringPaymentService;
        private PaymentOptionsModel _options;
        private PaymentResponseModel _paymentResponseModel;
        private ObservableCollection<RecurringPayment> _recurringPayments;

        public RecurringPaymentsViewModel(
            IRecurringPaymentService recurringPaymentService,
            IPaymentService paymentService,
            IConfigService configService) : base(configService)
        {
            _recurringPaymentService = recurringPaymentService;
            _paymentService = paymentService;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // The three loads run one after another; if any throws, the rest are skipped, the
            // error is handled, and the finally block clears IsBusy.
            TaskWrapper.Run(async () =>
            {
                try
                {
                    IsBusy = true;
                    Options = await _paymentService.GetPaymentOptions();
                    PaymentResponseModel = await _paymentService.GetPayment();
                    await RefreshRecurringPaymentList();
                }
                catch (Exception exception)
                {
                    ExceptionHandlingSvc.HandleException(exception,
                        GetExceptionSource(nameof(RecurringPaymentsViewModel), nameof(OnNavigatedTo)));
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        private PaymentOptionsModel Options
        {
            get => _options;
            set
            {
                if (Equals(_options, value))
                {
                    return;
                }

                _options = value;
                // All five availability flags read both Options and PaymentResponseModel, so this
                // setter and the PaymentResponseModel setter each raise all of them.
                OnPropertyChanged(nameof(CreditCardAvailable));
                OnPropertyChanged(nameof(BothAvailable));
                OnPropertyChanged(nameof(ShowCreditCard));
                OnPropertyChanged(nameof(ShowECheck));
                OnPropertyChanged(nameof(ECheckAvailable));
                OnPropertyChanged(nameof(Options));
            }
        }

        private PaymentResponseModel PaymentResponseModel
        {
            get => _paymentResponseModel;
            set
            {
                if (Equals(_paymentResponseModel, value))
                {
                    return;
                }

                _paymentResponseModel = value;
                OnPropertyChanged(nameof(CreditCardAvailable));
                OnPropertyChanged(nameof(BothAvailable));
                OnPropertyChanged(nameof(ShowCreditCard));
                OnPropertyChanged(nameof(ShowECheck));
                OnPropertyChanged(nameof(ECheckAvailable));
                OnPropertyChanged(nameof(PaymentResponseModel));
            }
        }

        public ObservableCollection<RecurringPayment> RecurringPayments
        {
            get => _recurringPayments;
            set
            {
                if (Equals(_recurringPayments, value))
                {
                    return;
                }

                _recurringPayments = value;
                OnPropertyChanged(nameof(RecurringPayments));
            }
        }

        /// <summary>
        /// With only credit card available, ShowCreditCard is true and ShowECheck and BothAvailable
        /// are false; with both available, BothAvailable is true and both Show flags are false.
        /// </summary>
        public bool BothAvailable => CreditCardAvailable && ECheckAvailable;

        public bool ShowCreditCard => CreditCardAvailable && !BothAvailable;

        public bool ShowECheck => ECheckAvailable && !BothAvailable;

        /// <summary>
        /// Needs the payment loaded; then a non-blank external URL is enough even when payments are
        /// blocked, otherwise the option must be enabled and the payment not blocked.
        /// </summary>
        private bool CreditCardAvailable => PaymentResponseModel != null &&
                                            (!string.IsNullOrWhiteSpace(Options?.RecurringPaymentCreditCardURL) ||
                                             (Options != null &&
                                              Options.RecurringPaymentCreditCardAvailable &&
                                              !PaymentResponseModel.IsPaymentBlocked));

        private bool ECheckAvailable => PaymentResponseModel != null &&
                                        (!string.IsNullOrWhiteSpace(Options?.RecurringPaymentECheckURL) ||
                                         (Options != null &&
                                          Options.RecurringPaymentECheckAvailable &&
                                          !PaymentResponseModel.IsPaymentBlocked));

        /// <summary>
        /// Each read of these properties builds a new Command.
        /// </summary>
        public Command EditCommand => new Command(async payment => await EditRecurringPayment((RecurringPayment)payment));

        public Command NewECheckCommand => new Command(GotoNewECheckPage);

        public Command NewCreditCardCommand => new Command(GotoNewCreditCardPage);

        /// <summary>
        /// Exceptions are caught inside, as this async void method has no caller to receive them.
        /// When recurring payments already exist, the user must confirm in a dialog; cancelling
        /// leaves goToNewRecurring false and nothing happens. The e-check message is put in the
        /// cache even when an external URL is opened instead.
        /// </summary>
        private async void GotoNewECheckPage()
        {
            try
            {
                bool goToNewRecurring = true;

                if (!IsIt.NullOrEmpty(RecurringPayments))
                {
                    goToNewRecurring = await DialogService.ShowMessage(
                        PaymentStringResources.Recurring_NewRecurringPayment,
                        PaymentStringResources.Recurring_NewRecurringPaymentMessage,
                        StringResources.App_Continue,
                        StringResources.Cancel);
                }

                if (goToNewRecurring)
                {
                    PaymentsCache.PaymentDetailMessage = new ECheckPaymentMessage { Frequency = PaymentFrequency.Recurring };
                    await GoTo("GeneralInfoPage", EncryptionService.Decrypt(Options.RecurringPaymentECheckURL));
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RecurringPaymentsViewModel), nameof(NewECheckCommand)));
            }
        }

        /// <summary>
        /// Unlike the e-check path, the message factory is passed to GoTo, so the cache is only
        /// replaced when navigating in-app.
        /// </summary>
        private async void GotoNewCreditCardPage()
        {
            try
            {
                await GoTo("GeneralInfoPage",
                    EncryptionService.Decrypt(Options.RecurringPaymentCreditCardURL),
                    () => new CreditCardPaymentMessage { Frequency = PaymentFrequency.Recurring });
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RecurringPaymentsViewModel), nameof(NewCreditCardCommand)));
            }
        }

        /// <summary>
        /// An empty url means in-app navigation to path, optionally seeding the cache first;
        /// otherwise the url opens in the system browser. Only UriFormatException is handled here;
        /// other errors propagate to the calling command's handler.
        /// </summary>
        private async Task GoTo(string path, string url, Func<IPaymentDetailMessage> getPaymentDetailMessage = null)
        {
            if (IsIt.NullOrEmpty(url))
            {
                if (getPaymentDetailMessage != null)
                {
                    PaymentsCache.PaymentDetailMessage = getPaymentDetailMessage();
                }

                await NavigationService.NavigateAsync(path);
            }
            else
            {
                try
                {
                    await Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
                }
                catch (UriFormatException ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, "PaymentsViewModel", true,
                        "Config Exception", $"Malformed URI: {url}");
                }
            }
        }

        /// <summary>
        /// Copies the Payabli flag onto the payment before passing it as the "Payment" parameter,
        /// so the edit page receives it with the payment; IsBusy is cleared in finally on every
        /// path.
        /// </summary>
        private async Task EditRecurringPayment(RecurringPayment payment)
        {
            try
            {
                if (Options.IsPayabliEnabled && payment.IsRevopay)
                {
                    await DialogService.ShowNotification(PaymentStringResources.Recurring_RevoEditAlert_Title,
                        PaymentStringResources.Recurring_RevoEditAlert_Body, StringResources.DialogOKButton);
                }
                else
                {
                    payment.IsPayabliEnabled = Options.IsPayabliEnabled;
                    IsBusy = true;
                    await NavigationService.NavigateAsync("RecurringECheckPaymentPage",
                        new NavigationParameters { { "Payment", payment } });
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RecurringPaymentsViewModel), nameof(EditRecurringPayment)));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Replaces the collection as a whole, so the setter's change notification refreshes the
        /// list binding.
        /// </summary>
        private async Task RefreshRecurringPaymentList()
        {
            RecurringPayments recurringPayments = await _recurringPaymentService.GetRecurringPaymentList();
            RecurringPayments = new ObservableCollection<RecurringPayment>(recurringPayments.RecurringPaymentList);
        }
    }
}
