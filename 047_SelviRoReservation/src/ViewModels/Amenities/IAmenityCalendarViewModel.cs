namespace SelviRo.Reservation.ViewModels.Amenities;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Xamarin.Forms;

using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Templates;
using SelviRo.Reservation.Services.Amenities;
using SelviRo.Reservation.Models;
using SelviRo.Reservation.Enums;

/// <summary>
/// Interface <c>IAmenityCalendarViewModel</c> 
/// Initial inputs and implementation for the Amenity Booking process.
/// Checks slot availability based on requirements and executes all calendar-related functions.
/// </summary>
public interface IAmenityCalendarViewModel : IDetailViewModel
{
    /// <summary>
    /// [Observable] [Boolean] Checks if requests are still waiting for a response or not
    /// </summary>
    bool IsBusy { get; set; }

    /// <summary>
    /// Kept separate from IsBusy so loading state can be shown apart from pending requests.
    /// </summary>
    bool IsLoading { get; set; }

    /// <summary>
    /// [Observable] String for the formatted selected day on calendar.
    /// </summary>
    string SelectedDay { get; }

    /// <summary>
    /// Kept in step with SelectedIndex, which indexes into Guests.
    /// </summary>
    PickerItem SelectedGuest { get; set; }

    int SelectedIndex { get; set; }

    List<PickerItem> Guests { get; set; }

    /// <summary>
    /// Changing the space changes which time slots in Items apply.
    /// </summary>
    Space SelectedSpace { get; set; }

    List<Space> Spaces { get; set; }

    TimeSlot SelectedItem { get; set; }

    /// <summary>
    /// Observable so the calendar refreshes when slots for a new day or space are loaded.
    /// </summary>
    ObservableCollection<TimeSlot> Items { get; set; }

    Command NewBookingCommand { get; }

    Command TodayCommand { get; }

    Command PreviousDayCommand { get; }

    /// <summary>
    /// Previous, next and today commands all move SelectedDate, which drives SelectedDay and the
    /// loaded slots.
    /// </summary>
    Command NextDayCommand { get; }

    DateTime SelectedDate { get; set; }
}
