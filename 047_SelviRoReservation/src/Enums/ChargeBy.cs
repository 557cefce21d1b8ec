namespace SelviRo.Reservation.Enums;

/// <summary>
/// Enum <c>ChargeBy</c> 
/// values are used to determine the type for computation of amenity price.
/// Possible types are by Space or by Hour.
/// </summary>
public enum ChargeBy
{
    /// <summary>
    /// Zero is the default, so an unset value charges by space.
    /// </summary>
    Space = 0,
    Time = 1,
}
