/*
 * Submits a recurring credit card payment. The request is built from the CreditCardPaymentMessage
 * held in PaymentsCache, which an earlier page filled in, and is saved through the payment
 * service. On success it records a confirmation number and a masked card number in the cached
 * message and moves to ConfirmationPage. On failure it builds an error text and throws it, then
 * catches the error locally, reports it, and sets BadResult. The submit function returns null in
 * every case.
 */
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Payments.DTOs;
using SelviRo.Payments.Localization;
using SelviRo.Payments.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels
{
    public class RecurringCreditCardViewModel : CreditCardDetailViewModel
    {
        private readonly IRecurringPaymentService _recurringPaymentService;

        public RecurringCreditCardViewModel(IPaymentService paymentService,
                                            IRecurringPaymentService recurringPaymentService,
                                            SelviRo.Config.Services.IConfigService configService)
            : base(paymentService, configService)
        {
            _recurringPaymentService = recurringPaymentService;
        }

        #region Properties

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the cached detail message is not a
        /// CreditCardPaymentMessage. It is read fresh on each access rather than stored.
        /// </summary>
        private ViewModels.Messages.CreditCardPaymentMessage PaymentMessage
            => (ViewModels.Messages.CreditCardPaymentMessage)PaymentsCache.PaymentDetailMessage;

        #endregion

        protected override void InitializeValues()
        {
            base.InitializeValues();

            PageTitle = GetPageTitle(PaymentStringResources.Payments_CreditCardRecurringPayment);
            SubmitButtonText = PaymentStringResources.Payments_VerifyAndSubmitPayment;
        }

        protected override Func<Core.Messages.IPaymentMessage, Task<Core.Messages.IPaymentMessage>> GetSubmitFunc()
        {
            return async (paymentMessage) =>
            {
                // Starts as an empty response so the catch block can still read its message lists
                // if the service call itself throws.
                var response = new CCRecurringPaymentResponseDTO();
                try
                {
                    // Amount is the payment plus the convenience fee, so 100 and 2.95 give
                    // "102.95", and Fee repeats the fee alone. The phone number has its
                    // parentheses, dashes and spaces removed, turning "(123) 456-7890" into
                    // "1234567890", and is then encrypted along with the email.
                    response = await PaymentService.SaveCreditCardRecurringPayment(new DTOs.CCRecurringPaymentRequestDTO
                    {
                        CustomerID = null,
                        Amount = (PaymentMessage.PaymentAmount + PaymentMessage.ConvenienceFee).ToString(),
                        Fee = PaymentMessage.ConvenienceFee.ToString(),
                        FeeSetupId = PaymentMessage.RevoPayFeeModel.FeeSetupId,
                        TokenID = PaymentMessage.RevoPayFeeModel.VelberelToken,
                        FirstName = PaymentMessage.FirstName,
                        LastName = PaymentMessage.LastName,
                        BillingAddress = PaymentMessage.BillingAddress.Address,
                        BillingAddress1 = PaymentMessage.BillingAddress.Address,
                        City = PaymentMessage.BillingAddress.City,
                        State = PaymentMessage.BillingAddress.State,
                        Zip = PaymentMessage.BillingAddress.Zip,
                        Email = EncryptionService.Encrypt(PaymentMessage.BillingAddress.Email),
                        Phone = EncryptionService.Encrypt(PaymentMessage.BillingAddress.Phone.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "")),
                        IPAddress = AppCache.CurrentUserVerificationDTO.IPAddress,
                        UserVerficationDTO = AppCache.CurrentUserVerificationDTO,
                        PaymentID = null,
                        Day = PaymentMessage.RecurringPaymentDates.Day.ToString(),
                        Frequency = PaymentMessage.FrequencyId,
                        IsRenewPlan = PaymentMessage.IsRenewPlan,
                        PaymentPlanD1 = PaymentMessage.RecurringPaymentDates.PaymentDate1,
                        PaymentPlanD2 = PaymentMessage.RecurringPaymentDates.PaymentDate2,
                        PaymentPlanD3 = PaymentMessage.RecurringPaymentDates.PaymentDate3,
                        PaymentPlanD4 = PaymentMessage.RecurringPaymentDates.PaymentDate4,
                        SubledgerPayments = PaymentMessage.SubledgerPayments
                    });
                    if (response.Saved)
                    {
                        // Masks the card for the confirmation page: "4111111111111111" becomes
                        // "XXXX-1111". A null number, an empty number, or one of three characters
                        // or fewer shows just "XXXX", which keeps Substring in range.
                        PaymentMessage.ConfirmationNumber = GetConfirmationNumber(response.Result);
                        var paymentDetailMessage = PaymentsCache.PaymentDetailMessage;
                        paymentDetailMessage.ConfirmationAccountLastFour = PaymentsCache.PaymentDetailMessage is ViewModels.Core.Messages.ICreditCardPaymentMessage orig && !IsIt.NullOrEmpty(orig.CreditCardNumber) && orig.CreditCardNumber.Length > 3 ? "XXXX-" + orig.CreditCardNumber.Substring(orig.CreditCardNumber.Length - 4) : "XXXX";
                        PaymentsCache.PaymentDetailMessage = paymentDetailMessage;

                        await NavigationService.NavigateAsync("ConfirmationPage");
                    }
                    else
                    {
                        // Needed message was being hidden behind url.
                        if (!string.IsNullOrEmpty(response.Result) && response.Result.Contains("|") && response.Result.Split('|').Length > 1)
                            response.ValidationMessages.Add(new SelviRo.Core.DTOs.ValidationMessage { Message = response.Result.Split('|')[1] });

                        // The private ResponseModel carries only the validation and exception
                        // lists into the service's message builder, and the resulting text becomes
                        // the exception message caught just below.
                        throw new ApplicationException(((ServiceBase)_recurringPaymentService).GetExceptionValidationMessageFromResponse(
                        new ResponseModel
                        {
                            ValidationMessages = response.ValidationMessages,
                            ExceptionMessages = response.ExceptionMessages
                        }));
                    }
                }
                catch (Exception ex)
                {
                    // The shown message uses only the first validation message, or the default
                    // text when there is none. BadResult falls back to the first exception message
                    // when no validation message exists.
                    ExceptionHandlingSvc.HandleException(ex,
                                                         GetExceptionSource(nameof(CreditCardDetailViewModel),
                                                         "OnSubmitTapped"),
                                                         true,
                                                         message: IsIt.NullOrEmpty(response.ValidationMessages) ? null
                                                                                                                         : response.ValidationMessages.First().Message);

                    if (!IsIt.NullOrEmpty(response.ValidationMessages))
                        BadResult = response.ValidationMessages.First().Message;
                    else if (!IsIt.NullOrEmpty(response.ExceptionMessages))
                        BadResult = response.ExceptionMessages.First().Message;
                }
                return null;
            };
        }

        /// <summary>
        /// An empty concrete subclass, used here only to pass the base response's message lists to
        /// GetExceptionValidationMessageFromResponse.
        /// </summary>
        private class ResponseModel : SelviRo.Core.Models.BaseResponseModel
        { }
    }
}
