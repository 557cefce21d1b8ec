/*
 * Runs the recurring credit-card setup through an embedded Payabli card form. On navigation it
 * builds customer data from the cached credit card message and renders the form HTML into
 * HtmlSource. When the form reports success, the returned reference id goes onto the cached
 * message, the stored method is looked up for its last four digits and expiry, a recurring fee is
 * fetched, and the view moves to verification. The submit delegate then sends amount, fee, billing
 * and schedule data to SaveCreditCardRecurringPayment and opens ConfirmationPage or shows the
 * first error message. Every step reads and writes the same PaymentsCache.PaymentDetailMessage, so
 * it must hold a credit card message before this view model is reached.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Payments.DTOs;
using SelviRo.Payments.Models.Payabli;
using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Messages;
using Newtonsoft.Json;
using Prism.Common;
using Prism.Navigation;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using SelviRo.Config.Services;

namespace SelviRo.Payments.ViewModels
{
    public class RecurringPayabliViewModel : CreditCardDetailViewModel, IPayabliViewModel
    {
        private readonly IPayabliService _payabliService;
        private readonly IRecurringPaymentService _recurringPaymentService;
        /// <summary>
        /// Casts the cached message on every read with a hard cast, so it throws
        /// InvalidCastException if the cache holds another message type; the submit delegate checks
        /// the type with "as" first and only then reaches this property.
        /// </summary>
        private CreditCardPaymentMessage PaymentMessage => (CreditCardPaymentMessage)PaymentsCache.PaymentDetailMessage;
        private string _htmlSource;

        public RecurringPayabliViewModel(
            IPaymentService paymentService,
            IConfigService configService,
            IPayabliService payabliService,
            IRecurringPaymentService recurringPaymentService)
            : base(paymentService, configService)
        {
            _payabliService = payabliService;
            _recurringPaymentService = recurringPaymentService;
        }

        public string HtmlSource
        {
            get => _htmlSource;
            set
            {
                // The ordinal comparison skips the change notification when identical HTML is
                // assigned again, so a bound view is not told to reload the same form.
                if (string.Equals(_htmlSource, value, StringComparison.Ordinal))
                {
                    return;
                }

                _htmlSource = value;
                OnPropertyChanged(nameof(HtmlSource));
            }
        }

        /// <summary>
        /// Fills the form's customer fields from the cached message's name and billing address,
        /// with the current user's PropertyID as customer number, and passes the app's button
        /// background color so the form is styled to match.
        /// </summary>
        protected override void OnOnNavigatedTo(INavigationParameters parameters)
        {
            var colorHex = AppCache.Resources[ServicesConstants.APP_CUSTOMIZATION_BUTTON_BACKGROUND_COLOR_KEY].ToString();
            var message = (ICreditCardPaymentMessage)PaymentsCache.PaymentDetailMessage;
            var customerData = new CustomerDataModel()
            {
                CustomerNumber = AppCache.CurrentUserVerificationDTO.PropertyID,
                FirstName = message.FirstName,
                LastName = message.LastName,
                BillingAddress1 = message.BillingAddress.Address,
                BillingCity = message.BillingAddress.City,
                BillingState = message.BillingAddress.State,
                BillingZip = message.BillingAddress.Zip,
                BillingEmail = message.BillingAddress.Email,
                BillingPhone = message.BillingAddress.Phone
            };

            HtmlSource = PayabliCreditCardForm.GetHtml(customerData, colorHex, message.PayabliEntryPoint, message.PayabliToken,
                message.PayabliComponentURL, message.UsePayabliSandbox);
        }

        /// <summary>
        /// Receives the JSON the form posts on success. The reference id is stored on the cached
        /// message before any other work, because PaymentMethod reads it from there and the submit
        /// delegate later sends it as StoredMethodId. Deserialization runs outside the try block,
        /// so a parse exception reaches this method's caller; the lookup itself is queued on the
        /// main thread with IsBusy set around it.
        /// </summary>
        public void OnCallBackSuccess(string data)
        {
            ICreditCardPaymentMessage paymentMessage = (ICreditCardPaymentMessage)PaymentsCache.PaymentDetailMessage;
            PayabliSuccessModel payabliSuccessModel = JsonConvert.DeserializeObject<PayabliSuccessModel>(data);
            paymentMessage.ReferenceId = payabliSuccessModel.ReferenceId;

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    await PaymentMethod(paymentMessage);
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RecurringPayabliViewModel), nameof(OnCallBackSuccess)));
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// A Status of "1" counts as success: LastFour and Expiration are copied onto the message
        /// and a fee is requested with frequency "Recurring" for the message's amount. Any other
        /// status throws so the catch reports it. The catch passes the first entry of
        /// response.Errors as the shown message, or null when there are none.
        /// </summary>
        private async Task PaymentMethod(ICreditCardPaymentMessage paymentMessage)
        {
            // Starting with an empty response lets the catch read Errors even when the service
            // call itself throws before a response is assigned.
            var response = new PaymentMethodResponse();
            try
            {
                response = await _payabliService.PaymentMethod(paymentMessage.ReferenceId);
                if (response.Status == "1")
                {
                    paymentMessage.CreditCardNumber = response.LastFour;
                    paymentMessage.ExpirationDateMMYY = response.Expiration;

                    var feeRequest = new FeeRequest
                    {
                        CustomerId = paymentMessage.CustomerId,
                        PropertyId = AppCache.CurrentUserVerificationDTO.PropertyID,
                        PaymentFrequency = "Recurring",
                        PaymentAmount = paymentMessage.PaymentAmount.ToString(),
                    };

                    await CalculateFee(feeRequest, paymentMessage);
                }
                else
                {
                    throw new ApplicationException();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RecurringPayabliViewModel), nameof(PaymentMethod)), message: IsIt.NullOrEmpty(response.Errors)
                    ? null
                    : response.Errors.First());
            }
        }
        
        /// <summary>
        /// On Status "1" the fee and fee setup id are converted to double and int and stored on the
        /// message before moving to verification, so the submit delegate can add the fee to the
        /// amount. A conversion failure or any other status lands in the catch, which shows the
        /// first of response.Errors if present, and navigation does not happen.
        /// </summary>
        private async Task CalculateFee(FeeRequest feeRequest, ICreditCardPaymentMessage paymentMessage)
        {
            var response = new FeeResponse();
            try
            {
                response = await _payabliService.Fee(feeRequest);
                if (response.Status == "1")
                {
                    paymentMessage.ConvenienceFee = Convert.ToDouble(response.Fee);
                    paymentMessage.FeeSetupId = Convert.ToInt32(response.FeeSetupId);
                    
                    await GoToVerificationPageAsync();
                }
                else
                {
                    throw new ApplicationException();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RecurringPayabliViewModel), nameof(CalculateFee)), message: IsIt.NullOrEmpty(response.Errors)
                    ? null
                    : response.Errors.First());
            }
        }
        
        /// <summary>
        /// Wraps the form's error payload in an ApplicationException and catches it at once, so
        /// form errors go through the same handler and source naming as the other failures.
        /// </summary>
        public void OnCallBackError(string data)
        {
            try
            {
                throw new ApplicationException(data);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RecurringPayabliViewModel), nameof(OnCallBackError)));
            }
        }
        
        /// <summary>
        /// Returns the delegate the base class runs on submit. If the cache does not hold a credit
        /// card message, nothing is sent and the delegate returns null. It returns null on every
        /// path; success is signalled by navigating to ConfirmationPage.
        /// </summary>
        protected override Func<IPaymentMessage, Task<IPaymentMessage>> GetSubmitFunc()
        {
            return async (paymentMessage) =>
            {
                var response = new CCRecurringPaymentResponseDTO();
                try
                {
                    var creditCardPaymentMessage = PaymentsCache.PaymentDetailMessage as ICreditCardPaymentMessage;
                    if (creditCardPaymentMessage != null)
                    {
                        // Amount is the payment plus the fee, e.g. 100 and 2.95 give "102.95",
                        // while Fee carries the fee alone. The phone is stripped of parentheses,
                        // dashes and spaces before encryption, so "(555) 010-2000" becomes
                        // "5550102000".
                        response = await PaymentService.SaveCreditCardRecurringPayment(new CCRecurringPaymentRequestDTO
                        {
                            StoredMethodId = creditCardPaymentMessage.ReferenceId,
                            Amount = (creditCardPaymentMessage.PaymentAmount + creditCardPaymentMessage.ConvenienceFee).ToString(),
                            Fee = creditCardPaymentMessage.ConvenienceFee.ToString(),
                            FeeSetupId = creditCardPaymentMessage.FeeSetupId,
                            FirstName = creditCardPaymentMessage.FirstName,
                            LastName = creditCardPaymentMessage.LastName,
                            BillingAddress = creditCardPaymentMessage.BillingAddress.Address,
                            BillingAddress1 = creditCardPaymentMessage.BillingAddress.Address,
                            City = creditCardPaymentMessage.BillingAddress.City,
                            State = creditCardPaymentMessage.BillingAddress.State,
                            Zip = creditCardPaymentMessage.BillingAddress.Zip,
                            Email = EncryptionService.Encrypt(creditCardPaymentMessage.BillingAddress.Email),
                            Phone = EncryptionService.Encrypt(creditCardPaymentMessage.BillingAddress.Phone.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "")),
                            IPAddress = AppCache.CurrentUserVerificationDTO.IPAddress,
                            UserVerficationDTO = AppCache.CurrentUserVerificationDTO,
                            Day = creditCardPaymentMessage.RecurringPaymentDates.Day.ToString(),
                            Frequency = creditCardPaymentMessage.FrequencyId,
                            IsRenewPlan = creditCardPaymentMessage.IsRenewPlan,
                            PaymentPlanD1 = creditCardPaymentMessage.RecurringPaymentDates.PaymentDate1,
                            PaymentPlanD2 = creditCardPaymentMessage.RecurringPaymentDates.PaymentDate2,
                            PaymentPlanD3 = creditCardPaymentMessage.RecurringPaymentDates.PaymentDate3,
                            PaymentPlanD4 = creditCardPaymentMessage.RecurringPaymentDates.PaymentDate4,
                            SubledgerPayments = creditCardPaymentMessage.SubledgerPayments,
                            IsPayabli = true
                        });
                        if (response.Saved)
                        {
                            PaymentMessage.ConfirmationNumber = GetConfirmationNumber(response.Result);
                            var detailMessage = PaymentsCache.PaymentDetailMessage;
                            var ccMessage = PaymentsCache.PaymentDetailMessage as ICreditCardPaymentMessage;
                            // Masks the card number for the confirmation page: "4242" becomes
                            // "XXXX-4242", while a null, empty or shorter-than-four value gives
                            // "XXXX".
                            detailMessage.ConfirmationAccountLastFour =
                                ccMessage != null && !IsIt.NullOrEmpty(ccMessage.CreditCardNumber) && ccMessage.CreditCardNumber.Length > 3
                                    ? "XXXX-" + ccMessage.CreditCardNumber.Substring(ccMessage.CreditCardNumber.Length - 4)
                                    : "XXXX";
                            PaymentsCache.PaymentDetailMessage = detailMessage;
                            await NavigationService.NavigateAsync("ConfirmationPage");
                        }
                        else
                        {
                            // A failed Result containing a pipe carries a readable message after
                            // the first pipe; for "E12|Card declined" the text "Card declined" is
                            // added to the validation messages.
                            if (!string.IsNullOrEmpty(response.Result) && response.Result.Contains("|") && response.Result.Split('|').Length > 1)
                            {
                                response.ValidationMessages.Add(new SelviRo.Core.DTOs.ValidationMessage { Message = response.Result.Split('|')[1] });
                            }

                            // The service is cast to ServiceBase to reuse its message formatting,
                            // so a service of any other type would throw InvalidCastException
                            // here, which the catch below would then handle.
                            throw new ApplicationException(((ServiceBase)_recurringPaymentService).GetExceptionValidationMessageFromResponse(new ResponseModel
                            {
                                ValidationMessages = response.ValidationMessages,
                                ExceptionMessages = response.ExceptionMessages
                            }));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The catch shows the first validation message if any, and BadResult takes the
                    // first validation message, else the first exception message; with neither,
                    // BadResult keeps its previous value.
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RecurringPayabliViewModel), "OnSubmitTapped"), message: IsIt.NullOrEmpty(response.ValidationMessages)
                        ? null
                        : response.ValidationMessages.First().Message);
                    if (!IsIt.NullOrEmpty(response.ValidationMessages))
                    {
                        BadResult = response.ValidationMessages.First().Message;
                    }
                    else if (!IsIt.NullOrEmpty(response.ExceptionMessages))
                    {
                        BadResult = response.ExceptionMessages.First().Message;
                    }
                }

                return null;
            };
        }

        /// <summary>
        /// Concrete subclass of BaseResponseModel used only to hand the validation and exception
        /// messages to GetExceptionValidationMessageFromResponse.
        /// </summary>
        private class ResponseModel : SelviRo.Core.Models.BaseResponseModel { }
    }
}
