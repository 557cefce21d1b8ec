/*
 * Extends a single-list view model of reservations with status choices and a selected status,
 * reachable as an object or by index.
 */
namespace SelviRo.Reservation.ViewModels.Reservations;

using System.Collections.Generic;

using SelviRo.Core.ViewModels;
using SelviRo.Reservation.Models;

/// <summary>
/// Interface <c>IReservationsViewModel</c> 
/// </summary>
public interface IReservationsViewModel : ISingleListViewModel<MyReservationsModel>
{
    List<ReservationStatusModel> ReservationStatuses { get; }
    ReservationStatusModel SelectedStatus { get; set; }
    int SelectedIndex { get; set; }
}
