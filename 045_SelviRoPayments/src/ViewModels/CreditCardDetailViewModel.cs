/*
 * Runs the credit-card entry step by hosting an embedded tokenizing web page and then submitting
 * the card payment it produces. On forward navigation it fetches a provider token on the main
 * thread, builds a payload from that token and the current user's decrypted property and
 * association IDs, and serializes it into an HTML page assigned to WebViewSource. The page passes
 * the provider's response to saveRevopayDetail; ScriptCallback takes JSON of that shape, copies
 * the card details into the cached credit-card message, saves the token to get a fee model and
 * moves to verification. The delegate from GetSubmitFunc later sends the cached message to the
 * payment service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Extensions;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Payments.Localization;
using SelviRo.Payments.Models;
using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Messages;
using Newtonsoft.Json;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using ICreditCardPaymentMessage = SelviRo.Payments.ViewModels.Core.Messages.ICreditCardPaymentMessage;

namespace SelviRo.Payments.ViewModels
{
    public class CreditCardDetailViewModel : DetailViewModelBase, ICreditCardDetailViewModel
    {
        /// <summary>
        /// State passed between steps: the token fetched on navigation feeds the payload, the
        /// payload feeds the HTML, and the deserialized callback data feeds the cached payment
        /// message.
        /// </summary>
        private IDataResponse _dataResponse;
        private IRevoPayTokenModel _token;
        private Dictionary<string, object> _payload;
        private WebViewSource _webViewSource;

        public CreditCardDetailViewModel(IPaymentService paymentService, IConfigService configService) : base(paymentService, configService) { }

        private IDataResponse DataResponse
        {
            get => _dataResponse;
            set
            {
                if (Equals(_dataResponse, value)) { return; }
                _dataResponse = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Removes every "confirmation" and "|" from a result that starts with "confirmation", and
        /// returns other results unchanged; for example "confirmation|ABC123" becomes "ABC123".
        /// StartsWith(string) is case- and culture-sensitive, and a null result throws.
        /// </summary>
        protected string GetConfirmationNumber(string result)
        {
            //result from revopay:confirmation|7corewwaklhf
            if (!result.StartsWith("confirmation"))
            {
                return result;
            }

            // Replace removes every occurrence, not just the prefix, so the same substrings inside
            // the code itself would be removed too.
            var strings = result.Replace("confirmation", "").Replace("|", "");

            return strings;
        }

        protected override Func<IPaymentMessage, Task<IPaymentMessage>> GetSubmitFunc()
            => async paymentMessage =>
            {
                // Created before the try so the catch block can read its message lists; if the
                // service call throws, this new, unpopulated model is still what the catch sees.
                var response = new CreditCardPaymentResponseModel();

                try
                {
                    // When the cached message is not a credit-card message, nothing is submitted
                    // and the delegate returns null without raising an error.
                    if (PaymentsCache.PaymentDetailMessage is ICreditCardPaymentMessage payment)
                    {
                        // The fee model's VelberelToken fills both VELBERELToken and Token, and
                        // ConvenienceFee fills both ConvenienceFee and Fee. If ScriptCallback
                        // never set RevoPayFeeModel, reading it here throws and the catch below
                        // reports the error.
                        response = await PaymentService.SaveCreditCardPayment(new CreditCardPaymentModel
                        {
                            AccountBalance = payment.AccountBalance,
                            BillingAddress = payment.BillingAddress,
                            CardNumber = payment.CreditCardNumber,
                            VELBERELToken = payment.RevoPayFeeModel.VelberelToken,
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
                            Token = payment.RevoPayFeeModel.VelberelToken,
                        });

                        if (PaymentService.GetIfRequestWasSuccessful(response))
                        {
                            payment.ConfirmationNumber = response.ConfirmationNumber;
                            // Masks the stored number down to its last four characters: "4242"
                            // gives "XXXX-4242", while an empty number or one shorter than four
                            // gives just "XXXX".
                            payment.ConfirmationAccountLastFour = payment.CreditCardNumber.IsNullOrEmpty() || payment.CreditCardNumber.Length < 4
                                ? "XXXX"
                                : "XXXX-" + payment.CreditCardNumber.Substring(payment.CreditCardNumber.Length - 4);

                            // Writes the updated message back to the cache, so later pages read
                            // the confirmation number from there.
                            PaymentsCache.PaymentDetailMessage = payment;
                            return PaymentsCache.PaymentDetailMessage as ICreditCardPaymentMessage;
                        }

                        // A response marked as saved, or one without its own message, takes its
                        // text from the service's extraction of validation and exception messages;
                        // otherwise the response's Message is used.
                        var message = response.Saved || response.Message.IsNullOrEmpty()
                            ? PaymentService.GetExceptionValidationMessageFromResponse(response)
                            : response.Message;

                        // Last fallback: if the text is still empty, the Message exposed through
                        // IPaymentResponseModel is used before throwing.
                        if (message.IsNullOrEmpty() && response is IPaymentResponseModel paymentResponseModel && !paymentResponseModel.Message.IsNullOrEmpty())
                        {
                            message = paymentResponseModel.Message;
                        }

                        // Thrown only to reach the catch below, which reports the error and sets
                        // BadResult.
                        throw new ApplicationException(message);
                    }
                }
                catch (Exception e)
                {
                    // The first validation message, when there is one, is passed to the handler
                    // together with the exception.
                    ExceptionHandlingSvc.HandleException(e, GetExceptionSource("CreditCardDetailViewModel", "OnSubmitTapped"), true, null,
                        response.ValidationMessages.IsNullOrEmpty() ? null : response.ValidationMessages.First().Message);

                    // BadResult takes the first validation message, then the first exception
                    // message; with neither, it keeps its previous value.
                    if (!response.ValidationMessages.IsNullOrEmpty())
                    {
                        BadResult = response.ValidationMessages.First().Message;
                    }
                    else if (!response.ExceptionMessages.IsNullOrEmpty())
                    {
                        BadResult = response.ExceptionMessages.First().Message;
                    }
                }
                // Reached after any handled failure, or when no credit-card message was cached.
                return null;
            };

        protected override void OnOnNavigatedTo(INavigationParameters parameters)
        {
            // Only forward navigation loads a new token and page; coming back from verification
            // keeps the existing ones.
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        IsBusy = true;

                        // Must finish before InitializeValues, which builds the payload from
                        // Token; if the fetch fails, the page is not built and the error goes to
                        // the handler.
                        Token = await PaymentService.GetRevoPayToken();

                        // https://docs.revopay.com/hoiframe/develop/hoiframe-getting-started/
                        InitializeValues();
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, "CreditCardDetailViewModel.OnOnNavigatedTo");
                    }
                    finally
                    {
                        // Cleared in finally, so a failed token fetch does not leave the busy
                        // indicator on.
                        IsBusy = false;
                    }
                });
            }
        }

        /// <summary>
        /// Receives the JSON reported by the hosted page; a null or empty string throws at once,
        /// before any work is queued on the main thread.
        /// </summary>
        public void ScriptCallback(string data)
        {
            if (data.IsNullOrEmpty()) { throw new ArgumentException("data cannot be null or empty"); }

            // This runs outside any try block, so malformed JSON throws out of the method itself.
            DataResponse = JsonConvert.DeserializeObject<DataResponse>(data);

            if (DataResponse.IsNullOrEmpty()) { return; }

            // The work is queued, and the lambda reads DataResponse when it runs, so it uses
            // whatever the property holds at that moment.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    if (DataResponse is not null)
                    {
                        if (PaymentsCache.PaymentDetailMessage is ICreditCardPaymentMessage paymentDetailMessage)
                        {
                            paymentDetailMessage.CreditCardNumber = DataResponse.CardLastFour;
                            paymentDetailMessage.ExpirationDateMMYY = DataResponse.Expire;
                            // This TryParse overload matches enum names case-sensitively; an
                            // unmatched card type becomes Unknown.
                            paymentDetailMessage.CreditCardCompany = Enum.TryParse<Enums.CreditCard>(DataResponse.CardType, out var creditCard) ? creditCard : Enums.CreditCard.Unknown;
                            // A last-four value longer than four characters is trimmed to its
                            // final four, and a shorter or empty one is passed as is. Every "/" is
                            // removed from the expiry, so an MM/YY value becomes MMYY, and an
                            // empty expiry is sent as an empty string. The returned fee model
                            // supplies the token that GetSubmitFunc later reads.
                            var feeModel = await PaymentService.SaveRevoPayToken(paymentDetailMessage.PaymentAmount, DataResponse.TokenId, DataResponse.CardLastFour.IsNullOrEmpty() || DataResponse.CardLastFour.Length < 4 ? DataResponse.CardLastFour : DataResponse.CardLastFour.Substring(DataResponse.CardLastFour.Length - 4), DataResponse.Expire.IsNullOrEmpty() ? "" : DataResponse.Expire.Replace("/", ""));
                            paymentDetailMessage.RevoPayFeeModel = feeModel;
                            PaymentsCache.PaymentDetailMessage = paymentDetailMessage;
                        }

                        // Navigation happens even when the cached message is not a credit-card
                        // message, and in that case nothing was updated.
                        await GoToVerificationPageAsync();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, "CreditCardDetailViewModel.ScriptCallback");
                }
                finally
                {
                    IsBusy = false;
                }
            });

        }

        /// <summary>
        /// Virtual so derived view models can replace the setup. InitializePayload has to run
        /// before the HTML is built because the page embeds the serialized Payload.
        /// </summary>
        protected virtual void InitializeValues()
        {
            PageTitle = GetPageTitle(PaymentStringResources.Payments_CreditCard);
            SubmitButtonText = PaymentStringResources.Payments_VerifyAndSubmitPayment;

            var paymentDetailMessage = PaymentsCache.PaymentDetailMessage;
            InitializePayload();

            // The page loads jQuery and the provider script from AppConfig.RevoPayUrl, and mounts
            // the tokenize component in the container with the payload's token and data. It sends
            // each backresponse event's data to saveRevopayDetail and sets the frame height to
            // 600px. Doubled braces in the interpolated string become literal braces in the
            // script.
            var source = new HtmlWebViewSource
            {
                Html =
                    $"<!DOCTYPE html>\n<html dir=\"ltr\" lang=\"en\">\n<head>\n    <meta charset=\"UTF-8\">\n    <title>SelviRo</title>\n    <meta content=\"viewport-fit=cover, width=device-width, initial-scale=1.0, minimum-scale=1.0, maximum-scale=1.0, user-scalable=no\" name=\"viewport\">\n    <script crossorigin=\"anonymous\" integrity=\"sha256-BJeo0qm959uMBGb65z40ejJYGSgR7REI4+CW1fNKwOg=\" src=\"https://code.jquery.com/jquery-3.4.0.min.js\"></script>\n</head>\n<body>\n<div id=\"container\" style=\"width:100%;height:100%;\"></div>\n<script src=\"{AppConfig.RevoPayUrl}/js/embeddedapi.js\"></script>\n<script type=\"text/javascript\">\n    function loadRevoPayIFrame(payload) {{\n        $('#container')['component'](payload.token, payload.data);\n        $('#container').on('backresponse', function (event, data) {{saveRevopayDetail(data);}})\n        $('#tokenize_marker').css('height', '600px');\n        $('#tokenize_ifrm').css('height', '600px');\n    }}\nloadRevoPayIFrame({JsonConvert.SerializeObject(Payload)});\n</script>\n</body>\n</html>\n"
            };

            WebViewSource = source;
        }

        /// <summary>
        /// Builds the component payload: the token string at the top level, and under data the
        /// tokenize component, method "cc", the payor's account number and a scope with the company
        /// and paypoint IDs. PropertyID and AssociationID are decrypted first, and a null Token or
        /// missing verification DTO throws here.
        /// </summary>
        private void InitializePayload()
        {
            Payload = new Dictionary<string, object>
            {
                {"token", Token.RevoPayToken},
                {
                    "data", new Dictionary<string, object>
                    {
                        {"component", "tokenize"},
                        {
                            "payor", new Dictionary<string, object>
                            {
                                {"account_number", EncryptionService.Decrypt(AppCache.CurrentUserVerificationDTO.PropertyID)}
                            }
                        },
                        {"method", "cc"},
                        {
                            "scope", new Dictionary<string, object>
                            {
                                {"companyID", Token.CompanyId},
                                {"paypointID", EncryptionService.Decrypt(AppCache.CurrentUserVerificationDTO.AssociationID)}
                            }
                        }
                    }
                }
            };
        }

        private IRevoPayTokenModel Token
        {
            get => _token;
            set
            {
                if (Equals(_token, value)) { return; }
                _token = value;
                OnPropertyChanged();
            }
        }

        private Dictionary<string, object> Payload
        {
            get => _payload;
            set
            {
                if (Equals(_payload, value)) { return; }
                _payload = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fixed values: this view model always shows the web frame and never the form view.
        /// </summary>
        public bool ShowWebView => true;

        public bool ShowFormView => false;

        /// <summary>
        /// Only InitializeValues replaces the source, and the change notification lets a bound view
        /// pick up the new page.
        /// </summary>
        public WebViewSource WebViewSource
        {
            get => _webViewSource;
            private set
            {
                if (Equals(_webViewSource, value)) { return; }
                _webViewSource = value;
                OnPropertyChanged();
            }
        }
    }
}
