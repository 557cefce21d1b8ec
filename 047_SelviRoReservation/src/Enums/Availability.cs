namespace SelviRo.Reservation.Enums;

/// <summary>
/// Enum <c>Availability</c> 
/// values are used in @link SelviRo.Reservation.Models.TimeSlot to determine the
/// availability of a time slot in calendar.
/// </summary>
public enum Availability
{
    /// <summary>
    /// Zero is the default, so an unset availability reads as Available.
    /// </summary>
    Available = 0,
    Unavailable = 1,
    SpaceAvailable = 2,
    Public = 3,
    Private = 4,
}
