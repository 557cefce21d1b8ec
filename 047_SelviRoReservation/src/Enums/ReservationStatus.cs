namespace SelviRo.Reservation.Enums;

/// <summary>
/// Enum <c>ReservationStatus</c> 
/// values are used when filtering by Status in Reservations.
/// All, Pending, Approved, Cancelled, Completed
/// All is not tied in any table, but rather used to refer to all bookings
/// </summary>
public enum ReservationStatus
{
    /// <summary>
    /// All is zero so it matches the default statusId of ReservationStatus filtering; other values
    /// map to stored statuses.
    /// </summary>
    All = 0,
    Pending = 1,
    Approved = 2,
    Cancelled = 3,
    Completed = 4,
}
