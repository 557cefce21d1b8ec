/*
 * Takes a one-time card payment through a Payabli embedded web form. On navigation it builds the
 * form's HTML from the cached credit-card message, the user's billing details and the app's button
 * colour, and exposes it through HtmlSource for a web view. When the page reports success,
 * OnCallBackSuccess stores the reference id and then, on the main thread, fetches the stored
 * method (last four digits and expiry), asks for the convenience fee and moves to the verification
 * page. The submit function handed to the base class then saves the payment with those values and
 * records the confirmation number on the cached message. Failures go to the exception handler and,
 * on save, to BadResult.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Config.Services;
using SelviRo.Payments.Models;
using SelviRo.Payments.Models.Payabli;
using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Payments.ViewModels.Core.Messages;
using Newtonsoft.Json;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels
{
    public class OneTimePayabliViewModel : DetailViewModelBase, IPayabliViewModel
    {
        /// <summary>
        /// Used for the two lookups made after the form succeeds: the stored payment method and the
        /// fee.
        /// </summary>
        private readonly IPayabliService _payabliService;
        private string _htmlSource;

        public OneTimePayabliViewModel(IPaymentService paymentService, IConfigService configService, IPayabliService payabliService) : base(paymentService, configService)
        {
            _payabliService = payabliService;
        }


        /// <summary>
        /// Replaced on every navigation with a freshly generated page.
        /// </summary>
        public string HtmlSource
        {
            get => _htmlSource;
            set
            {
                if (string.Equals(_htmlSource, value, StringComparison.Ordinal))
                {
                    return;
                }

                _htmlSource = value;
                OnPropertyChanged();
            }
        }

        protected override void OnOnNavigatedTo(INavigationParameters parameters)
        {
            // Read from the shared app resources so the form's button matches the app's button
            // background.
            var buttonColour= AppCache.Resources[ServicesConstants.APP_CUSTOMIZATION_BUTTON_BACKGROUND_COLOR_KEY].ToString();

            // A direct cast: a cached message that does not implement ICreditCardPaymentMessage
            // throws InvalidCastException here.
            var paymentMessage = (ICreditCardPaymentMessage)PaymentsCache.PaymentDetailMessage;

            // The property id of the verified user is passed as the customer number. The other
            // fields come from the message's billing address.
            var customerData = new CustomerDataModel()
            {
                CustomerNumber = AppCache.CurrentUserVerificationDTO.PropertyID,
                FirstName = paymentMessage.FirstName,
                LastName = paymentMessage.LastName,
                BillingAddress1 = paymentMessage.BillingAddress.Address,
                BillingCity = paymentMessage.BillingAddress.City,
                BillingState = paymentMessage.BillingAddress.State,
                BillingZip = paymentMessage.BillingAddress.Zip,
                BillingEmail = paymentMessage.BillingAddress.Email,
                BillingPhone = paymentMessage.BillingAddress.Phone
            };

            HtmlSource = PayabliCreditCardForm.GetHtml(
                customerData, 
                buttonColour, 
                paymentMessage.PayabliEntryPoint,
                paymentMessage.PayabliToken,
                paymentMessage.PayabliComponentURL,
                paymentMessage.UsePayabliSandbox);
        }

        /// <summary>
        /// data is the text the page sends from its success callback, deserialized as a
        /// PayabliSuccessModel. Its ReferenceId is stored on the cached message before any further
        /// call.
        /// </summary>
        public void OnCallBackSuccess(string data)
        {
            var paymentMessage = (ICreditCardPaymentMessage)PaymentsCache.PaymentDetailMessage;

            var deserialized = JsonConvert.DeserializeObject<PayabliSuccessModel>(data);
            paymentMessage.ReferenceId = deserialized.ReferenceId;

            // IsBusy and the later navigation are UI work, so the rest runs on the main thread.
            // IsBusy is cleared in finally whether the calls succeed or fail.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;

                    await PaymentMethod(paymentMessage);
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(OneTimePayabliViewModel), nameof(OnCallBackSuccess)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// The response starts as an empty object so the catch block can read Errors even when the
        /// service call itself throws.
        /// </summary>
        private async Task PaymentMethod(ICreditCardPaymentMessage paymentMessage)
        {
            var response = new PaymentMethodResponse();

            try
            {
                response = await _payabliService.PaymentMethod(paymentMessage.ReferenceId);

                // Only status "1" continues. Any other status throws so that it shares the catch,
                // which passes the first error, if any, to the handler.
                if (response.Status == "1")
                {
                    paymentMessage.CreditCardNumber = response.LastFour;
                    paymentMessage.ExpirationDateMMYY = response.Expiration;

                    // The amount is sent as text made by ToString, so it follows the current
                    // culture's number format.
                    var feeRequest = new FeeRequest(){
                        CustomerId = paymentMessage.CustomerId,
                        PropertyId = AppCache.CurrentUserVerificationDTO.PropertyID,
                        PaymentFrequency = "OneTime",
                        PaymentAmount = paymentMessage.PaymentAmount.ToString()
                    };

                    // The fee step runs only after the card's last four digits and expiry have
                    // been stored on the message.
                    await CalculateFee(feeRequest, paymentMessage);
                }
                else
                {
                    throw new ApplicationException();
                }
            }
            catch(Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(OneTimePayabliViewModel), nameof(PaymentMethod)), true, null, IsIt.NullOrEmpty(response.Errors) ? null : response.Errors.First());
            }
        }

        /// <summary>
        /// Same pattern as PaymentMethod. It also catches conversion failures when Fee or
        /// FeeSetupId is not numeric.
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

                    // The verification page is reached only after the fee and fee setup id are on
                    // the message.
                    await GoToVerificationPageAsync();
                }
                else
                {
                    throw new ApplicationException();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(OneTimePayabliViewModel), nameof(CalculateFee)), true, null, IsIt.NullOrEmpty(response.Errors) ? null : response.Errors.First());
            }
           
        }
        
        /// <summary>
        /// Wraps the error data from the page's script in an exception so that it goes through the
        /// same handler as the other failures.
        /// </summary>
        public void OnCallBackError(string data)
        {
            try
            {
                throw new ApplicationException(data);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(OneTimePayabliViewModel), nameof(OnCallBackError)), true);
            }
        }

        /// <summary>
        /// The returned function ignores its paymentMessage argument and reads the cached message
        /// instead. It returns null on any failure, and also when the cached message is not a
        /// credit-card message.
        /// </summary>
        protected override Func<IPaymentMessage, Task<IPaymentMessage>> GetSubmitFunc()
        {
            return async (paymentMessage) =>
            {
                var response = new CreditCardPaymentResponseModel();

                try
                {
                    var message = PaymentsCache.PaymentDetailMessage;
                    if (message is ICreditCardPaymentMessage payment)
                    {
                        // StoredMethodId carries the reference id from the form, and the
                        // convenience fee is sent both as ConvenienceFee and as Fee. PaymentAmount
                        // comes from TotalAmount, not PaymentAmount.
                        response = await PaymentService.SaveCreditCardPayment(new CreditCardPaymentModel
                        {
                            StoredMethodId = payment.ReferenceId,
                            AccountBalance = payment.AccountBalance,
                            BillingAddress = payment.BillingAddress,
                            CardNumber = payment.CreditCardNumber,
                            ConvenienceFee = payment.ConvenienceFee,
                            ExpirationMMYY = payment.ExpirationDateMMYY,
                            Fee = payment.ConvenienceFee,
                            FeeSetupId = payment.FeeSetupId,
                            FirstName = payment.FirstName,
                            LastName = payment.LastName,
                            IsBillingSameAsProperty = payment.IsBillingSameAsProperty,
                            SaveBillingAddress = payment.SaveBillingAddress,
                            PaymentAmount = payment.TotalAmount,
                            Payload = payment.Payload,
                            PropertyAddress = payment.PropertyAddress,
                            SubledgerPayments = payment.SubledgerPayments,
                            IsPayabli = true
                        });

                        if (PaymentService.GetIfRequestWasSuccessful(response))
                        {
                            payment.ConfirmationNumber = response.ConfirmationNumber;
                            // CreditCardNumber holds the last four digits from PaymentMethod. For
                            // "1111" this gives "XXXX-1111", and for null, empty or shorter values
                            // it gives plain "XXXX".
                            payment.ConfirmationAccountLastFour = (IsIt.NullOrEmpty(payment.CreditCardNumber) || payment.CreditCardNumber.Length < 4) ? "XXXX" : "XXXX-" + payment.CreditCardNumber.Substring(payment.CreditCardNumber.Length - 4);
                            PaymentsCache.PaymentDetailMessage = payment;

                            return (ICreditCardPaymentMessage)PaymentsCache.PaymentDetailMessage;
                        }
                        else
                        {
                            // When the response says it was saved or carries no message, the text
                            // comes from the service's extraction helper. Otherwise the response's
                            // own message is used.
                            var result = 
                                (response.Saved || IsIt.NullOrEmpty(response.Message)) ?
                                PaymentService.GetExceptionValidationMessageFromResponse(response) :
                                response.Message;
                            
                            // If the helper produced nothing, the response's Message is tried as a
                            // last fallback before throwing.
                            if (IsIt.NullOrEmpty(result))
                            {
                                IPaymentResponseModel model = response;
                                if (model != null && !IsIt.NullOrEmpty(model.Message))
                                {
                                    result = model.Message;
                                }
                            }

                            throw new ApplicationException(result);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The first validation message, if there is one, goes to the handler.
                    // BadResult prefers a validation message and then an exception message, and it
                    // stays unchanged when the response has neither.
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(CreditCardDetailViewModel), nameof(OnSubmitTapped)), true, null, IsIt.NullOrEmpty(response.ValidationMessages) ? null : response.ValidationMessages.First().Message);
                    if (!IsIt.NullOrEmpty(response.ValidationMessages))
                    {
                        BadResult = response.ValidationMessages.First().Message;
                    }
                    else if(!IsIt.NullOrEmpty(response.ExceptionMessages))
                    {
                        BadResult = response.ExceptionMessages.First().Message;
                    }
                }

                // Reached after any caught failure, and also when the cached message is not an
                // ICreditCardPaymentMessage.
                return null;
            };
        }
    }
}
