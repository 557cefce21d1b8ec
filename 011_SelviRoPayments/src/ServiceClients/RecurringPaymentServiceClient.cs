/*
 * Wraps each recurring-payment and RevoPay token endpoint in one typed call. Each method posts to
 * a ServiceUrls path through the inherited Post helper and returns the response DTO as is. Methods
 * that take only a payment id wrap it in a small request DTO first. The others forward the
 * caller's DTO untouched, so any encryption or user verification must already be on it. No state
 * is held, so the calls are independent of each other.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.Payments.DTOs;
using SelviRo.Payments.ServiceClients;
using System.Threading.Tasks;

namespace SelviRo.Payments.ServiceClients
{
    public class RecurringPaymentServiceClient : ServiceClientBase, IRecurringPaymentServiceClient
    {
        public async Task<PaymentResponseDTO> GetRecurringPaymentView()
        {
            return await Post<PaymentResponseDTO>(ServiceUrls.GetRecurringPaymentViewUrl, true);
        }

        public async Task<RecurringPaymentResponseDTO> SaveRecurringPayment(RecurringPaymentRequestDTO requestDto)
        {
            var requestDTO = requestDto;
            return await Post<RecurringPaymentResponseDTO>(ServiceUrls.SaveRecurringPaymentUrl, requestDTO, true);
        }

        public async Task<RecurringPaymentListResponseDTO> GetRecurringPaymentList()
        {
            return await Post<RecurringPaymentListResponseDTO>(ServiceUrls.GetRecurringPaymentListUrl, true);
        }

        /// <summary>
        /// Only PaymentID is set on the request; every other field of the DTO keeps its default.
        /// </summary>
        public async Task<RecurringPaymentDetailResponseDTO> GetRecurringPaymentById(string paymentId)
        {
            var requestDTO = new RecurringPaymentDetailRequestDTO
            {
                PaymentID = paymentId
            };
            return await Post<RecurringPaymentDetailResponseDTO>(ServiceUrls.GetRecurringPaymentDetailsByIdUrl, requestDTO, true);
        }

        public async Task<RecurringPaymentSaveExistingResponseDTO> SaveExistingRecurringPayment(RecurringPaymentRequestDTO requestDto)
        {
            var requestDTO = requestDto;
            return await Post<RecurringPaymentSaveExistingResponseDTO>(ServiceUrls.SaveEditedRecurringPaymentDetailsUrl, requestDTO, true);
        }
        /// <summary>
        /// Sends only the payment id, wrapped the same way as in GetRecurringPaymentById;
        /// RecurringPaymentService passes on just the Deleted flag of the reply.
        /// </summary>
        public async Task<RecurringPaymentDeleteResponseDTO> DeleteRecurringPayment(string paymentId)
        {
            var requestDTO = new RecurringPaymentDeleteRequestDTO
            {
                PaymentID = paymentId
            };
            return await Post<RecurringPaymentDeleteResponseDTO>(ServiceUrls.DeleteRecurringPaymentUrl, requestDTO, true);
        }

        /// <summary>
        /// Sends a freshly constructed, empty RevopayTokenDetailRequestDTO.
        /// PaymentService.GetRevoPayToken maps the reply's RevoPayToken and txtMgmtCode into its
        /// model.
        /// </summary>
        public async Task<RevopayTokenDetailResponseDTO> GetRevoPayTokenDetail()
        {
            var responseDto = await Post<RevopayTokenDetailResponseDTO>(ServiceUrls.GetRevoPayTokenDetailUrl, new RevopayTokenDetailRequestDTO(), true);
            return responseDto;
        }

        public async Task<SaveRevopayTokenDetailsResponseDTO> SaveRevoPayTokenDetail(SaveRevopayTokenDetailsRequestDTO requestDto)
        {
            var responseDto = await Post<SaveRevopayTokenDetailsResponseDTO>(ServiceUrls.SaveRevoPayTokenUrl, requestDto, true);
            return responseDto;
        }

        /// <summary>
        /// The request is forwarded as given. PaymentService.SaveCreditCardRecurringPayment sets
        /// its UserVerficationDTO before calling.
        /// </summary>
        public async Task<CCRecurringPaymentResponseDTO> SaveCreditCardRecurringPayment(CCRecurringPaymentRequestDTO requestDto)
        {
            var responseDto = await Post<CCRecurringPaymentResponseDTO>(ServiceUrls.SaveCreditCardRecurringPaymentUrl, requestDto, true);
            return responseDto;
        }
    }
}
