using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.Core.Services;
using SelviRo.Reservation.Enums;
using SelviRo.Reservation.Models;
using SelviRo.Reservation.Services.Reservations;

namespace SelviRo.Reservation.Services
{
    /// <summary>
    /// The signed-in owner's reservations through the REST API; a reservation's id is its
    /// confirmation number.
    /// </summary>
    public class ReservationService : IReservationService
    {
        private readonly IApiService _apiService;

        public ReservationService(IApiService apiService)
        {
            _apiService = apiService;
        }

        public Task<List<MyReservationsModel>> ReadAll(ReservationStatus? status = null)
        {
            return _apiService.GetAllAsync<MyReservationsModel>($"api/Reservations?status={(int)(status ?? ReservationStatus.All)}");
        }

        public Task<List<MyReservationsModel>> ReadAll(int statusId = 0)
        {
            return ReadAll((ReservationStatus)statusId);
        }

        public Task<MyReservationDetailsModel> FindById(string id)
        {
            return _apiService.GetAsync<MyReservationDetailsModel>($"api/Reservations/{id}");
        }

        public Task<MyReservationDetailModel> CancelById(string id)
        {
            return _apiService.PutAsync<MyReservationDetailModel>($"api/Reservations/{id}/Cancel");
        }
    }
}
