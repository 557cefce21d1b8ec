namespace SelviRo.Reservation.Enums;

/// <summary>
/// Enum <c>AmenityVisibility</c> 
/// values are used in the amenities page's request
/// Id 1 is Private means only residents or admin can view it
/// Id 2 is Public means anyone can view it including non-authenticated users
/// Id 3 is Optional means the availability depends on the admin's Amenity Space configuration
/// </summary>
public enum AmenityVisibility
{
    /// <summary>
    /// Explicit values start at 1 and are sent in requests, so renumbering would change what the
    /// server receives.
    /// </summary>
    Private = 1,
    Public = 2,
    Optional = 3,
}
