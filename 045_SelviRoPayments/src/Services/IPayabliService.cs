/*
 * Asynchronous calls for a fee quote, a payment method looked up by reference id, and reservation
 * fees, each returning its own response type.
 */
using SelviRo.Payments.Models.Payabli;
using System.Threading.Tasks;

namespace SelviRo.Payments.Services
{
    public interface IPayabliService
    {
        Task<FeeResponse> Fee(FeeRequest request);

        Task<PaymentMethodResponse> PaymentMethod(string referenceId);

        Task<ReservationFeesResponse> ReservationFees(ReservationFeesRequest request);
    }
}
