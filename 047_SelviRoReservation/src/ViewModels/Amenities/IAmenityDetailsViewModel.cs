/*
 * Declares what an amenity details view binds to: the amenity model, title, busy flag, gallery
 * photos and a reserve command.
 */
namespace SelviRo.Reservation.ViewModels.Amenities;

using System.Collections.ObjectModel;
using System.Windows.Input;
using SelviRo.Reservation.Models;

/// <summary>
/// Interface <c>IAmenityDetailsViewModel</c> 
/// </summary>
public interface IAmenityDetailsViewModel
{
    ICommand ReserveNowCommand { get; }
    AmenityModel Model { get; set; }
    bool IsBusy { get; set; }
    string Title { get; set; }
    /// <summary>
    /// An ObservableCollection lets a bound view see photos as they are added or removed.
    /// </summary>
    ObservableCollection<GalleryPhoto> ImageSources { get; set; }
}
