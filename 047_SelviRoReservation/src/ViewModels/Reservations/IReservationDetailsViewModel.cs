namespace SelviRo.Reservation.ViewModels.Reservations;

using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Essentials;

using SelviRo.Core.Models;
using SelviRo.Core.Views;
using SelviRo.Core.Services;
using SelviRo.Reservation.Services.Reservations;
using SelviRo.Reservation.Services.Amenities;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using Prism.Services;
using Prism.Mvvm;
using SelviRo.Core.Templates;
using SelviRo.Reservation.Models;

/// <summary>
/// Interface <c>IReservationDetailsViewModel</c> 
/// Initial implementation for the Reservation Details page.
/// Shows basic details about the amenity and the reservation, as well as reservation-related actions.
/// </summary>
public interface IReservationDetailsViewModel : IViewModel, INavigationAware, INavigatedAware, IDestructible, INotifyPropertyChanged
{
    /// <summary>
    /// Payment, cancellation and printing all act on the reservation held in Model.
    /// </summary>
    Command PayNowCommand { get; }
    Command CancelCommand { get; }
    Command PrintCommand { get; }
    MyReservationDetailsModel Model { get; set; }
    /// <summary>
    /// Read-only because it is derived from the reservation state rather than set by the page.
    /// </summary>
    bool ShowCancelButton { get; }
    User User { get; set; }
    /// <summary>
    /// Fully qualified to avoid ambiguity with other Address types in the imported namespaces.
    /// </summary>
    SelviRo.Core.Templates.Address PropertyAddress { get; set; }
    string Name { get; set; }

}
