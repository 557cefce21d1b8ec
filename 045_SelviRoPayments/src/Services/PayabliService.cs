/*
 * Forwards Payabli calls to the shared API service: fee and reservation fee requests are posted as
 * bodies, and a stored payment method is fetched by GET with its ID in the query string.
 */
using System.Threading.Tasks;
using SelviRo.Core.Services;
using SelviRo.Payments.Models.Payabli;

namespace SelviRo.Payments.Services
{
    public class PayabliService : IPayabliService
    {
        private readonly IApiService _apiService;

        public PayabliService(IApiService apiService)
        {
            _apiService = apiService;
        }

        public Task<FeeResponse> Fee(FeeRequest request)
        {
            return _apiService.PostAsync<FeeRequest, FeeResponse>("api/Payabli/Fee", request);
        }

        public Task<PaymentMethodResponse> PaymentMethod(string referenceId)
        {
            // The reference ID is interpolated as-is into the query as storedMethodId; a null ID
            // becomes an empty value.
            return _apiService.GetAsync<PaymentMethodResponse>($"api/Payabli/PaymentMethod?storedMethodId={referenceId}");
        }

        public Task<ReservationFeesResponse> ReservationFees(ReservationFeesRequest request)
        {
            return _apiService.PostAsync<ReservationFeesRequest, ReservationFeesResponse>("api/Payabli/ReservationFees", request);
        }
    }
}
