using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.Core.Services;
using SelviRo.Reservation.Models;
using SelviRo.Reservation.Services.Amenities;

namespace SelviRo.Reservation.Services
{
    /// <summary>
    /// The association's amenities through the REST API.
    /// </summary>
    public class AmenityService : IAmenityService
    {
        private readonly IApiService _apiService;

        public AmenityService(IApiService apiService)
        {
            _apiService = apiService;
        }

        public Task<List<AmenityModel>> ReadAll()
        {
            return _apiService.GetAllAsync<AmenityModel>("api/Amenities");
        }

        public Task<AmenityModel> FindById(string id)
        {
            return _apiService.GetAsync<AmenityModel>($"api/Amenities/{id}");
        }
    }
}
