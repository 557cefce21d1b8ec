namespace SelviRo.Reservation.Services.Amenities;

using System.Threading.Tasks;
using System.Collections.Generic;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.Reservation.Models;

/// <summary>
/// Interface <c>IAmenityBookingService</c> 
/// To send requests to the server for booking-related requests.
/// Includes implementation for booking validations, availability checking of amenity spaces,
/// initiating purchase of amenity booking, and calculations.
/// </summary>
public interface IAmenityBookingService
{
    /// <summary>
    /// Validates if selected amenity and space is available as per the selected timeslot.
    /// </summary>
    /// <param name="model">Space model that has the details to be validated</param>
    /// <returns>List of validation messages</returns>
    Task<List<ValidationMessage>> Validate(AmenityCalendarModel model, int hour, int minute);

    /// <summary>
    /// Validates the reservation request details before proceeding request to server.
    /// </summary>
    /// <param name="model">Reservation model that has the details to be validated</param>
    /// <returns>List of validation messages</returns>
    Task<List<ValidationMessage>> Validate(BookingModel model);

    /// <summary>
    /// Searches an amenity space by its id.
    /// Creates an amenity calendar object from response.
    /// </summary>
    /// <param name="amenityId">The amenity space ID</param>
    /// <returns>The amenity space object that matches the ID</returns>
    Task<AmenityCalendarModel> FindById(int amenityId, int spaceId, int year, int month, int day);

    /// <summary>
    /// Sends a booking request to the server.
    /// </summary>
    /// <param name="model">Reservation model that has the details about the booking request.</param>
    /// <returns>The newly created reservation object</returns>
    Task<BookingModel> Create(CreateReservationRequest model);

    /// <summary>
    /// Updates a booking; the amenity, space and date identify which day's calendar the change
    /// applies to, matching FindById's parameters.
    /// </summary>
    Task<BookingModel> Update(UpdateReservationRequest model, int amenityId, int spaceId, int year, int month, int day);
    
    /// <summary>
    /// Cancel a booking.
    /// </summary>
    /// <param name="model">Reservation model that has the booking details</param>
    /// <returns>The status of the request</returns>
    Task<BookingModel> Delete(BookingModel model);
    
    /// <summary>
    /// Sends a payment initiation request to the server.
    /// </summary>
    /// <param name="model">Reservation model that has the details about the initiate request.</param>
    /// <returns>The SOAP payment message</returns>
    Task<SoapMessagePayment> InitiatePayment(ReservationPaymentModel model, int amenityId, int bookingId);
}
