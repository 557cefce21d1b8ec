/*
 * Fetches and saves the user's correspondence preferences as a CommunicationPreferencesModel on
 * one route. Each call is handed straight to the shared API service without being awaited, so its
 * result or error comes back to the caller unchanged.
 */
using System.Threading.Tasks;
using SelviRo.Core.Services;
using SelviRo.Profile.ViewModels;

namespace SelviRo.Profile.Services
{
    /// <summary>
    /// How the user receives correspondence, through the REST API.
    /// </summary>
    public class CommunicationPreferencesService : ICommunicationPreferencesService
    {
        private readonly IApiService _apiService;

        public CommunicationPreferencesService(IApiService apiService)
        {
            _apiService = apiService;
        }

        public Task<CommunicationPreferencesModel> GetCommunicationPreferences()
        {
            return _apiService.GetAsync<CommunicationPreferencesModel>("api/CommunicationPreferences");
        }

        public Task<CommunicationPreferencesModel> SaveCommunicationPreferences(CommunicationPreferencesModel model)
        {
            // CommunicationPreferencesViewModel shows the model returned here, so after a save the
            // screen reflects the server's reply rather than the model that was sent.
            return _apiService.PutAsync("api/CommunicationPreferences", model);
        }
    }
}
