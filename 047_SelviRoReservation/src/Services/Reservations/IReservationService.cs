namespace SelviRo.Reservation.Services.Reservations;

using System.Threading.Tasks;
using System.Collections.Generic;

using SelviRo.Reservation.Enums;
using SelviRo.Reservation.Models;

/// <summary>
/// Interface <c>IReservationService</c> 
/// To send requests to the server for all reservations-related requests.
/// Includes implementation for cancellation of bookings through the reservations page and listing
/// all my reservations.
/// </summary>
public interface IReservationService
{
    /// <summary>
    /// Sends a request for all reservations, optionally filtered by status.
    /// </summary>
    /// <returns>A list of all my reservations based on the query params given</returns>
    Task<List<MyReservationsModel>> ReadAll(ReservationStatus? status = null);
    
    /// <summary>
    /// Sends a request for all reservations, filtered by status ID.
    /// </summary>
    /// <returns>A list of all my reservations based on the query params given</returns>
    Task<List<MyReservationsModel>> ReadAll(int statusId = 0);

    /// <summary>
    /// Searches the reservation list by its ID.
    /// </summary>
    /// <param name="id">The reservation ID</param>
    /// <returns>The reservation object that matches the ID</returns>
    Task<MyReservationDetailsModel> FindById(string id);

    /// <summary>
    /// Sends a request for cancellation of a booking.
    /// </summary>
    /// <param name="id">The reservation ID that will be cancelled</param>
    /// <returns>The current reservation details with its cancellation status</returns>
    Task<MyReservationDetailModel> CancelById(string id);
}
