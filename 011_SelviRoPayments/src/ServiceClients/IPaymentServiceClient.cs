/*
 * Declares the asynchronous operations a payment client exposes: loading payment options, the
 * payment view and convenience and RevoPay fees; saving e-check and one-time card payments; and
 * checking the customer type.
 */
using SelviRo.Core.Models;
using SelviRo.Core.ServiceClients;
using SelviRo.Payments.DTOs;
using System.Net.Http;
using System.Threading.Tasks;

namespace SelviRo.Payments.ServiceClients
{
    /// <summary>
    /// Interface is there to be able to mock service call and test.
    /// </summary>
    public interface IPaymentServiceClient
    {
        Task<PaymentOptionResponseDTO> GetPaymentOptionsToHomeOwner();
        Task<PaymentResponseDTO> GetPaymentView();
        Task<CalcRevoPaymentFeeResponseDTO> CalcRevoPaymentFee(CalcRevoPaymentFeeRequestDTO requestDTO);
        Task<ConvenienceFeeResponseDTO> GetPaymentConvenienceFee();
        Task<ECheckPaymentResponseDTO> SavePayment(PaymentRequestDTO payment);
        Task<PayLeaseServiceResponseDTO> GetPayLeaseServiceRULOneTime();
        Task<CustomerResponseDTO> IsAICustomer();
        Task<RecurringPaymentResponseDTO> OneTimeCCPayment(PaymentRequestDTO paymentRequest);
        /// <summary>
        /// Unlike the decimal amounts in the fee DTOs, the amount here is a double, and isOneTime
        /// is false when a caller omits it.
        /// </summary>
        Task<SoapMessagePayment> GetAiECheckFee(double paymentAmount, bool isOneTime = false);
    }
}
