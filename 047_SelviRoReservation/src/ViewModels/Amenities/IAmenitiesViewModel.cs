/*
 * Adds one command to a single-list view model of AmenityModel items.
 */
namespace SelviRo.Reservation.ViewModels.Amenities;

using System.Windows.Input;

using SelviRo.Core.ViewModels;
using SelviRo.Reservation.Models;

/// <summary>
/// Interface <c>IAmenitiesViewModel</c> 
/// </summary>
public interface IAmenitiesViewModel : ISingleListViewModel<AmenityModel>
{
    /// <summary>
    /// Typed as ICommand, so any command implementation can be bound.
    /// </summary>
    ICommand BookingCommand { get; }
}
