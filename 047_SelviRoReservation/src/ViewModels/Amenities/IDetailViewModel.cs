namespace SelviRo.Reservation.ViewModels.Amenities
{
    using SelviRo.Reservation.Models;

    /// <summary>
    /// Interface <c>IDetailViewModel</c> 
    /// Initial implementation for the Amenity Detail Page.
    /// Shows basic details about the amenity and provides the calendar for booking.
    /// </summary>
    public interface IDetailViewModel
    {
        /// <summary>
        /// Exposed as a preformatted string for display, not a numeric limit.
        /// </summary>
        string MaxReserveTime { get; }
        string Title { get; set; }
        AmenityCalendarModel Model { get; set; }
    }
}
