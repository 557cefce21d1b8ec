using SelviRo.Payments.DTOs;
using SelviRo.Payments.Models;
using SelviRo.Payments.Models.ECheck;
using System.Threading.Tasks;
using SelviRo.Core.Models;
using SelviRo.Core.Services;

namespace SelviRo.Payments.Services
{
    /// <summary>
    /// Service to get payment info
    /// </summary>
    public interface IPaymentService : IResponseService
    {
        /// <summary>
        /// The reply's exception and validation messages as one text (PaymentService's base).
        /// </summary>
        string GetExceptionValidationMessageFromResponse(IResponseModel response);

        /// <summary>
        /// Get the payment view to provide payment options and other predefined info
        /// </summary>
        Task<PaymentResponseModel> GetPayment();

        /// <summary>
        /// Saves a one-time e-check payment from the filled request.
        /// </summary>
        Task<ECheckPaymentResponseModel> SaveECheckPayment(IECheckRequestModel request);

        /// <summary>
        /// Saves a one-time card payment; the same model also carries recurring fields.
        /// </summary>
        Task<CreditCardPaymentResponseModel> SaveCreditCardPayment(ICreditCardPaymentModel request);

        Task<ConvenienceFeeResponseModel> GetPaymentConvenienceFee();

        Task<PaymentOptionsModel> GetPaymentOptions();  

        Task<PayLeaseServiceResponseDTO> GetPayLeaseServiceRULOneTime();

        Task<CCRecurringPaymentResponseDTO> SaveCreditCardRecurringPayment(CCRecurringPaymentRequestDTO requestDTO);

        /// <summary>
        /// Asks RevoPay for the fee on an amount and card type before charging.
        /// </summary>
        Task<IRevoPayFeeModel> GetRevoPayFee(double paymentAmount, string cardType);

        /// <summary>
        /// Fetched before tokenization; the returned token and company code start the card entry.
        /// </summary>
        Task<IRevoPayTokenModel> GetRevoPayToken();

        /// <summary>
        /// Saves the tokenized card and returns the fee to charge with the new token.
        /// </summary>
        Task<IRevoPayFeeModel> SaveRevoPayToken(double payingAmount, string tokenId, string cardLastFourDigit, string expirationMMYY);

        /// <summary>
        /// Decides whether the "Ai" fee paths below apply.
        /// </summary>
        Task<bool> GetIsAiCustomer();

        /// <summary>
        /// One-time and recurring e-check fees are quoted separately for the same amount.
        /// </summary>
        Task<ConvenienceFeeResponseDTO> GetOneTimeAiECheckFee(double paymentAmount);

        Task<ConvenienceFeeResponseDTO> GetRecurringAiECheckFee(double paymentAmount);
    }
}
