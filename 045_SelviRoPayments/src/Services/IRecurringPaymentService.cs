using SelviRo.Payments.Models;
using System.Threading.Tasks;

namespace SelviRo.Payments.Services
{
    /// <summary>
    /// Create, read, update and delete operations for recurring payment plans.
    /// </summary>
    public interface IRecurringPaymentService
    {
        /// <summary>
        /// Get the payment view to provide payment options and other predefined info
        /// </summary>
        Task<PaymentResponseModel> GetRecurringPaymentView();

        /// <summary>
        /// Delete a Recurring Payment
        /// </summary>
        /// <param name="paymentID">The ID of the Recurring Payment to be deleted</param>
        Task<bool> DeleteRecurringPayment(string paymentID);

        /// <summary>
        /// Get all Recurring Payments
        /// </summary>
        Task<RecurringPayments> GetRecurringPaymentList();

        /// <summary>
        /// Get the Recurring Payment info by id
        /// </summary>
        Task<RecurringPaymentDetail> GetRecurringPaymentByID(string paymentID);

        /// <summary>
        /// Updates a plan that already exists; SaveRecurringPayment creates a new one.
        /// </summary>
        Task<RecurringPaymentResponse> SaveExistingRecurringPayment(RecurringPaymentRequest request);

        /// <summary>
        /// Creates a new recurring plan from the request.
        /// </summary>
        Task<RecurringPaymentResponse> SaveRecurringPayment(RecurringPaymentRequest request);
    }
}
