/*
 * Wraps each payment endpoint in one typed call. Every method posts to a fixed path from
 * ServiceUrls through the Post helper inherited from ServiceClientBase, with or without a request
 * body, and returns what Post yields as the response type. No state is kept between calls, so they
 * can be made in any order. PaymentService fills the payment request bodies and encrypts their
 * sensitive fields before calling in.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.Exceptions;
using SelviRo.Core.Models;
using SelviRo.Core.ServiceClients;
using SelviRo.Payments.DTOs;
using System;
using System.Threading.Tasks;

namespace SelviRo.Payments.ServiceClients
{
    public class PaymentServiceClient : ServiceClientBase, IPaymentServiceClient
    {
        public async Task<PaymentOptionResponseDTO> GetPaymentOptionsToHomeOwner()
        {
            return await Post<PaymentOptionResponseDTO>(ServiceUrls.GetPaymentOptionsToHomeOwnerUrl, true);
        }

        public async Task<PaymentResponseDTO> GetPaymentView()
        {
            return await Post<PaymentResponseDTO>(ServiceUrls.GetPaymentViewUrl, true);
        }

        public async Task<CalcRevoPaymentFeeResponseDTO> CalcRevoPaymentFee(CalcRevoPaymentFeeRequestDTO request)
        {
            var response = await Post<CalcRevoPaymentFeeResponseDTO>(ServiceUrls.CalcRevoPaymentFeeUrl, request, true);
            return response;
        }

        public async Task<ECheckPaymentResponseDTO> SavePayment(PaymentRequestDTO request)
        {
            var requestDto = request;
            return await Post<ECheckPaymentResponseDTO>(ServiceUrls.PostECheckDetailsUrl, requestDto, true);
        }

        public async Task<PayLeaseServiceResponseDTO> GetPayLeaseServiceRULOneTime()
        {
            return await Post<PayLeaseServiceResponseDTO>(ServiceUrls.GetPayLeaseServiceUrlOneTimeUrl, true);
        }

        /// <summary>
        /// An AssociationAccessException from the call becomes a plain reply with Is_AI_Customer
        /// false, so PaymentService.GetIsAiCustomer gets a non-AI answer instead of an exception;
        /// any other exception still propagates.
        /// </summary>
        public async Task<CustomerResponseDTO> IsAICustomer()
        {
            try
            {
                return await Post<CustomerResponseDTO>(ServiceUrls.GetIsAiCustomerUrl, true);
            }
            catch (AssociationAccessException)
            {
                return new CustomerResponseDTO { Is_AI_Customer = false };
            }
        }

        public async Task<RecurringPaymentResponseDTO> OneTimeCCPayment(PaymentRequestDTO paymentRequest)
        {
            return await Post<RecurringPaymentResponseDTO>(ServiceUrls.OneTimeCreditCardPaymentUrl, paymentRequest, true);
        }

        public async Task<ConvenienceFeeResponseDTO> GetPaymentConvenienceFee()
        {
            return await Post<ConvenienceFeeResponseDTO>(ServiceUrls.GetPaymentConvenienceFeeUrl, true);
        }

        /// <summary>
        /// The amount uses the default ToString, so 12.5 is sent as "12.5", not "12.50" as the "F"
        /// format used elsewhere would give. One endpoint serves both one-time and recurring fees,
        /// told apart by IsOneTime.
        /// </summary>
        public async Task<SoapMessagePayment> GetAiECheckFee(double paymentAmount, bool isOneTime = false)
        {
            var request = new ConvenienceFeeRequest { PayingAmount = paymentAmount.ToString(), IsOneTime = isOneTime };
            return await Post<SoapMessagePayment>(ServiceUrls.GetAiECheckConvenienceFeeUrl, request, true);
        }
    }
}
