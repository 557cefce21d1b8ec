namespace SelviRo.Reservation.Services.Amenities;

using System.Threading.Tasks;
using System.Collections.Generic;

using SelviRo.Reservation.Models;

/// <summary>
/// Interface <c>IAmenityService</c> 
/// To send requests to the server for amenity related requests.
/// </summary>
public interface IAmenityService
{
    /// <summary>
    /// Searches model for the details of amenities.
    /// </summary>
    /// <returns>A list of amenities, including all its details available</returns>
    Task<List<AmenityModel>> ReadAll();

    /// <summary>
    /// Searches an amenity by its ID.
    /// </summary>
    /// <param name="id">The amenity ID</param>
    /// <returns>The amenity object that matches the ID</returns>
    Task<AmenityModel> FindById(string id);
}
