using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Reservation.Models;
using SelviRo.Reservation.Services.Amenities;

namespace SelviRo.Reservation.Services
{
    /// <summary>
    /// An amenity's calendar and the bookings made on it through the REST API: a day's time slots
    /// of a space, holding a slot, completing, paying for and releasing the booking.
    /// </summary>
    public class AmenityBookingService : IAmenityBookingService
    {
        private readonly IApiService _apiService;

        public AmenityBookingService(IApiService apiService)
        {
            _apiService = apiService;
        }

        public Task<List<ValidationMessage>> Validate(AmenityCalendarModel model, int hour, int minute)
        {
            return _apiService.PostAsync<AmenityCalendarModel, List<ValidationMessage>>(
                $"{CalendarUrl(model.AmenityId, model.SpaceId, model.Year, model.Month, model.Day)}/Validate?hour={hour}&minute={minute}", model);
        }

        public Task<List<ValidationMessage>> Validate(BookingModel model)
        {
            return _apiService.PostAsync<BookingModel, List<ValidationMessage>>($"{BookingUrl(model.AmenityId, model.BookingId)}/Validate", model);
        }

        public Task<AmenityCalendarModel> FindById(int amenityId, int spaceId, int year, int month, int day)
        {
            return _apiService.GetAsync<AmenityCalendarModel>(CalendarUrl(amenityId, spaceId, year, month, day));
        }

        public Task<BookingModel> Create(CreateReservationRequest model)
        {
            return _apiService.PostAsync<CreateReservationRequest, BookingModel>($"api/Amenities/{model.AmenityId}/Bookings", model);
        }

        public Task<BookingModel> Update(UpdateReservationRequest model, int amenityId, int spaceId, int year, int month, int day)
        {
            return _apiService.PutAsync<UpdateReservationRequest, BookingModel>(
                $"{CalendarUrl(amenityId, spaceId, year, month, day)}/Bookings/{model.BookingId}", model);
        }

        public Task<BookingModel> Delete(BookingModel model)
        {
            return _apiService.DeleteAsync<BookingModel>(BookingUrl(model.AmenityId, model.BookingId));
        }

        public Task<SoapMessagePayment> InitiatePayment(ReservationPaymentModel model, int amenityId, int bookingId)
        {
            return _apiService.PostAsync<ReservationPaymentModel, SoapMessagePayment>($"{BookingUrl(amenityId, bookingId)}/Payment", model);
        }

        private static string CalendarUrl(int amenityId, int spaceId, int year, int month, int day) =>
            $"api/Amenities/{amenityId}/Spaces/{spaceId}/Calendar/{year}/{month}/{day}";

        private static string BookingUrl(int amenityId, int bookingId) => $"api/Amenities/{amenityId}/Bookings/{bookingId}";
    }
}
