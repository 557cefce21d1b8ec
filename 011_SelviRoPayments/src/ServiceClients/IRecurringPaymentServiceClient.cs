/*
 * Declares asynchronous operations for recurring payments: loading the view, listing them,
 * fetching or deleting one by its string id, saving new or existing ones, reading and saving
 * RevoPay token detail, and saving a credit-card recurring payment.
 */
using SelviRo.Core.Models;
using SelviRo.Core.ServiceClients;
using SelviRo.Payments.DTOs;
using System.Net.Http;
using System.Threading.Tasks;

namespace SelviRo.Payments.ServiceClients
{
    public interface IRecurringPaymentServiceClient
    {
        Task<PaymentResponseDTO> GetRecurringPaymentView();
        Task<RecurringPaymentResponseDTO> SaveRecurringPayment(RecurringPaymentRequestDTO requestDto);
        Task<RecurringPaymentListResponseDTO> GetRecurringPaymentList();
        Task<RecurringPaymentDetailResponseDTO> GetRecurringPaymentById(string paymentId);
        /// <summary>
        /// Uses the same request type as SaveRecurringPayment; the two differ only in the response
        /// type they return.
        /// </summary>
        Task<RecurringPaymentSaveExistingResponseDTO> SaveExistingRecurringPayment(RecurringPaymentRequestDTO requestDto);
        Task<RecurringPaymentDeleteResponseDTO> DeleteRecurringPayment(string paymentId);
        Task<RevopayTokenDetailResponseDTO> GetRevoPayTokenDetail();
        Task<SaveRevopayTokenDetailsResponseDTO> SaveRevoPayTokenDetail(SaveRevopayTokenDetailsRequestDTO requestDto);
        Task<CCRecurringPaymentResponseDTO> SaveCreditCardRecurringPayment(CCRecurringPaymentRequestDTO requestDto);
      }
}
