/*
 * Reads and writes the property contact's billing choices as a BillingInformationModel on one
 * route. Each call is handed straight to the shared API service, and its task is returned
 * unchanged, so results and errors reach the caller as that service produces them.
 */
using System.Threading.Tasks;
using SelviRo.Core.Services;
using SelviRo.Profile.Models;

namespace SelviRo.Profile.Services
{
    /// <summary>
    /// The property contact's billing choices through the REST API.
    /// </summary>
    public class BillingInformationService : IBillingInformationService
    {
        private readonly IApiService _apiService;

        public BillingInformationService(IApiService apiService)
        {
            _apiService = apiService;
        }

        public Task<BillingInformationModel> Get()
        {
            return _apiService.GetAsync<BillingInformationModel>("api/BillingInformation");
        }

        public Task<BillingInformationModel> Update(BillingInformationModel model)
        {
            // The update uses the same route as the read, and it returns whatever model the API
            // service yields for the PUT.
            return _apiService.PutAsync("api/BillingInformation", model);
        }
    }
}
