namespace SelviRo.Reservation.Enums;

/// <summary>
/// Enum <c>PaymentStatus</c> 
/// values are used to determine if the booking has been paid.
/// </summary>
public enum PaymentStatus
{
    /// <summary>
    /// Zero is the default, so a new booking reads as Unpaid.
    /// </summary>
    Unpaid = 0,
    Paid = 1,
}
