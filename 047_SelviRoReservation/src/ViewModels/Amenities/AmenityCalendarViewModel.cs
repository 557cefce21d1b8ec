/*
 * Shows one amenity's bookable time slots for a single day and turns a chosen slot into a
 * reservation. Navigation passes an id string, and InitializeModel loads the day through the
 * booking service, then fills the space list and the guest picker. The OnPropertyChanged override
 * watches the selected date and space and reloads slots through Refresh. The IsLoading and
 * IsRefreshing flags suppress those reloads while initialization or a refresh is running.
 * NewBookingCommand validates the slot, creates the reservation, and navigates to the booking page
 * with the end times that can be picked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.Config.Services;
using SelviRo.Reservation.Enums;
using SelviRo.Reservation.Models;
using SelviRo.Reservation.Services.Amenities;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using Xamarin.Forms;
using SelviRo.Core.Extensions;

namespace SelviRo.Reservation.ViewModels.Amenities
{
    public class AmenityCalendarViewModel : ViewModelBase, IAmenityCalendarViewModel, IDetailViewModel
    {
        private readonly IAmenityBookingService _service;
        /// <summary>
        /// Set from the navigation id in InitializeModel (0 when the id is not an integer) and
        /// reused by every Refresh.
        /// </summary>
        private int _amenityId;
        /// <summary>
        /// While true, date and space changes do not start a Refresh.
        /// </summary>
        bool isLoading = false;
        /// <summary>
        /// True for the duration of Refresh; blocks date-triggered refreshes and disables the day
        /// commands.
        /// </summary>
        bool isRefreshing = false;

        public AmenityCalendarViewModel(IAmenityBookingService service, IConfigService configService) : base(configService)
        {
            _service = service;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Clears any previously chosen slot each time the page is shown.
            SelectedItem = null;

            if (parameters != null && parameters.ContainsKey("id"))
            {
                var id = parameters["id"];

                // Only a string id starts loading; a missing key or another type leaves the
                // current model as it is.
                if (id is string detailsId)
                {
                    // Loading runs without being awaited, so base.OnNavigatedTo below runs before
                    // it completes; failures go to the exception handler, and IsBusy is reset
                    // either way.
                    TaskWrapper.Run(async () =>
                    {
                        try
                        {
                            IsBusy = true;
                            await InitializeModel(detailsId);
                        }
                        catch (Exception ex)
                        {
                            ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AmenityCalendarViewModel), nameof(OnNavigatedTo)));
                        }
                        finally
                        {
                            IsBusy = false;
                        }
                    });
                }
            }
            base.OnNavigatedTo(parameters);
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            // Date or space changes that arrive after leaving then start no Refresh;
            // InitializeModel clears the flag on the next navigation that has an id.
            IsLoading = true;
            base.OnNavigatedFrom(parameters);
        }

        /// <summary>
        /// Runs before the base raises each change event. Because the Model setter also lands here,
        /// a freshly loaded model picks up the current guest (default 1) and space (default 0).
        /// Example: NextDayCommand sets SelectedDate, and with both flags false Refresh reloads
        /// that day.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (Model != null)
            {
                Model.Guests = SelectedGuest?.Id ?? 1;
                Model.SpaceId = SelectedSpace?.Id ?? 0;
                // A space change checks only IsLoading, so it can start a Refresh while another is
                // still running.
                if (!IsLoading && args.PropertyName == nameof(SelectedSpace))
                {
                    TaskWrapper.Run(Refresh);
                }
            }
            if (!IsRefreshing && !IsLoading && args.PropertyName == nameof(SelectedDate))
            {
                TaskWrapper.Run(Refresh);
            }

            base.OnPropertyChanged(args);
        }

        public bool IsLoading
        {
            get => isLoading;
            set
            {
                if (isLoading == value) return;

                isLoading = value;
                OnPropertyChanged();
            }
        }

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                if (isRefreshing == value) return;

                isRefreshing = value;
                // Each command getter builds a new Command, so raising these names makes bindings
                // fetch commands whose CanExecute reads the new flag.
                OnPropertyChanged(nameof(TodayCommand));
                OnPropertyChanged(nameof(NextDayCommand));
                OnPropertyChanged(nameof(PreviousDayCommand));
                OnPropertyChanged();
            }
        }

        public string SelectedDay => SelectedDate.ToDayThStNdRd();

        /// <summary>
        /// Starts with the current time of day; InitializeModel replaces it with a midnight value.
        /// </summary>
        DateTime selectedDate = DateTime.Now;
        public DateTime SelectedDate
        {
            get => selectedDate;
            set
            {
                // The comparison is by ticks, so the same day at a different time still counts as
                // a change and triggers a reload.
                if (DateTime.Equals(selectedDate, value)) return;

                selectedDate = value;
                OnPropertyChanged(nameof(SelectedDay));
                OnPropertyChanged(nameof(NextDayCommand));
                OnPropertyChanged(nameof(PreviousDayCommand));
                OnPropertyChanged();
            }
        }

        AmenityCalendarModel model;
        public AmenityCalendarModel Model
        {
            get => model;
            set
            {
                if (Equals(model, value)) return;

                model = value;
                OnPropertyChanged();
            }
        }

        string maxReserveTime;
        public string MaxReserveTime
        {
            get => maxReserveTime;
            set
            {
                if (string.Equals(maxReserveTime, value, StringComparison.Ordinal)) return;

                maxReserveTime = value;
                OnPropertyChanged();
            }
        }

        PickerItem selectedGuest;
        public PickerItem SelectedGuest
        {
            get => selectedGuest;
            set
            {
                if (Equals(selectedGuest, value)) return;

                selectedGuest = value;
                OnPropertyChanged();
            }
        }

        int selectedIndex;
        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (selectedIndex == value) return;

                selectedIndex = value;
                OnPropertyChanged();
            }
        }

        List<PickerItem> guests;
        public List<PickerItem> Guests
        {
            get => guests;
            set
            {
                if (Equals(guests, value)) return;

                guests = value;
                OnPropertyChanged();
            }
        }

        Space selectedSpace;
        public Space SelectedSpace
        {
            get => selectedSpace;
            set
            {
                if (Equals(selectedSpace, value)) return;

                selectedSpace = value;
                OnPropertyChanged();
            }
        }

        List<Space> spaces;
        public List<Space> Spaces
        {
            get => spaces;
            set
            {
                if (Equals(spaces, value)) return;

                spaces = value;
                OnPropertyChanged();
            }
        }

        TimeSlot selectedItem;
        public TimeSlot SelectedItem
        {
            get => selectedItem;
            set
            {
                if (Equals(selectedItem, value)) return;

                selectedItem = value;
                OnPropertyChanged();
            }
        }

        ObservableCollection<TimeSlot> items = new ObservableCollection<TimeSlot>();
        public ObservableCollection<TimeSlot> Items
        {
            get => items;
            set
            {
                if (Equals(items, value)) return;

                items = value;
                OnPropertyChanged();
            }
        }

        public Command NewBookingCommand
        {
            // Only slots marked Available or SpaceAvailable can be booked; anything else,
            // including null, is refused.
            get => new Command(async (item) => await GoToNewBookingPage(item as TimeSlot), (item) =>
            {
                if (item is TimeSlot timeSlot)
                {
                    return timeSlot.Availability == Availability.Available || timeSlot.Availability == Availability.SpaceAvailable;
                }

                return false;
            });
        }

        public Command TodayCommand => new Command(GoToToday, () => !IsBusy && !IsRefreshing);

        public Command NextDayCommand => new Command(GoToNextDay, () => !IsBusy && !IsRefreshing);

        public Command PreviousDayCommand => new Command(GoToPreviousDay, () => !IsBusy && !IsRefreshing);

        private void GoToPreviousDay()
        {
            SelectedDate = SelectedDate.AddDays(-1);
        }

        private void GoToNextDay()
        {
            SelectedDate = SelectedDate.AddDays(1);
        }

        private void GoToToday()
        {
            // Today uses midnight, while next and previous keep whatever time part SelectedDate
            // already has.
            SelectedDate = DateTime.Now.Date;
        }

        private async Task GoToNewBookingPage(TimeSlot timeSlot)
        {
            try
            {
                IsBusy = true;
                var validationMessages = new List<ValidationMessage>();
                // Id -1 is the blank placeholder added in InitializeModel, so leaving it selected
                // counts as no guest count.
                if (SelectedGuest == null || SelectedGuest.Id == -1)
                {
                    validationMessages.Add(new ValidationMessage { Message = "Guests count is required." });
                }

                // Service messages follow the local one, and only the first message is shown.
                validationMessages.AddRange(await _service.Validate(Model, timeSlot.Hour, timeSlot.Minute));
                if (validationMessages != null && validationMessages.Any() && validationMessages.FirstOrDefault() != null)
                {
                    IsBusy = false;
                    await DialogService.ShowNotification(validationMessages?.First()?.Message, "Ok");
                    return;
                }

                // The space falls back to the first listed space, then to 0.
                var bookModel = new CreateReservationRequest()
                {
                    Guests = SelectedGuest.Id,
                    AmenityId = Model.AmenityId,
                    SpaceId = SelectedSpace?.Id ?? Spaces.FirstOrDefault()?.Id ?? 0,
                    Shared = Model.Shared,
                    StartDate = SelectedDate,
                    StartTime = timeSlot.ToStartTime(),
                    TimerMinutes = Model.TimerMinutes,
                    Year = SelectedDate.Year,
                    Month = SelectedDate.Month,
                    Day = SelectedDate.Day,
                    Hour = timeSlot.Hour,
                    Minute = timeSlot.Minute,
                    TimeZone = Model.TimeZone,
                    Interval = Model.Interval
                };

                // The returned reservation gets the chosen guest count and the slot's date and
                // time. Navigation happens only when BookingId is positive; otherwise the method
                // ends without a message.
                var result = await _service.Create(bookModel);
                result.Guests = SelectedGuest.Id;
                result.Year = timeSlot.Year;
                result.Month = timeSlot.Month;
                result.Day = timeSlot.Day;
                result.Hour = timeSlot.Hour;
                result.Minute = timeSlot.Minute;
                if (result != null && result.BookingId > 0)
                {
                    result.EndingTimes = CalculateEndingTimes(timeSlot);
                    await NavigationService.NavigateAsync("AmenityBookingPage", new NavigationParameters().SetData(result));
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AmenityCalendarViewModel), nameof(GoToNewBookingPage)));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Loads the slots for _amenityId, the selected space (0 if none) and SelectedDate's year,
        /// month and day. It has no catch, so exceptions reach the caller, while the finally block
        /// always resets both flags.
        /// </summary>
        private async Task Refresh()
        {
            try
            {
                IsRefreshing = true;
                IsBusy = true;

                var model = await _service.FindById(_amenityId, SelectedSpace?.Id ?? default, SelectedDate.Year, SelectedDate.Month, SelectedDate.Day);
                Model = model;
                // Replaced with a new collection rather than cleared, so the Items setter raises
                // its change; a null model or slot list gives an empty collection.
                Items = new ObservableCollection<TimeSlot>(Model?.TimeSlots ?? new List<TimeSlot>());
            }
            finally
            {
                IsRefreshing = false;
                IsBusy = false;
            }
        }

        /// <summary>
        /// Lists the end times offered for a booking that starts at the given slot, walking
        /// Model.TimeSlots in order. Example: start 10:00, Interval 30, MaxReserveTime 90, with all
        /// slots available. The 10:00, 10:30 and 11:00 slots add 10:30, 11:00 and 11:30 with Ids 0,
        /// 1 and 2. The 11:30 slot then fails the check because 12:00 is past 11:30.
        /// </summary>
        private List<PickerItem> CalculateEndingTimes(TimeSlot selectedTimeSlot)
        {
            var i = 0;
            var result = new List<PickerItem>();
            // Midnight of the slot's day; adding toTime turns an offset into a clock time for
            // display.
            var time = new DateTime(selectedTimeSlot.Year, selectedTimeSlot.Month, selectedTimeSlot.Day, 0, 0, 0);
            var fromTime = TimeSpan.FromMinutes(selectedTimeSlot.Hour * 60 + selectedTimeSlot.Minute);
            var toTime = TimeSpan.FromMinutes(selectedTimeSlot.Hour * 60 + selectedTimeSlot.Minute + Model.Interval);
            foreach (var timeSlot in Model.TimeSlots)
            {
                // Both conditions must hold: the slot is at or after the start, and the next
                // candidate end is within MaxReserveTime of the start. Once the second one fails,
                // the remaining slots are skipped without stopping the loop.
                if (TimeSpan.FromMinutes(timeSlot.Hour * 60 + timeSlot.Minute) >= fromTime && toTime <= fromTime + TimeSpan.FromMinutes(Model.MaxReserveTime))
                {
                    if (timeSlot.Availability != Availability.Available && timeSlot.Availability != Availability.SpaceAvailable)
                    {
                        // Stops at the first unavailable slot at or after the start, so no offered
                        // end time reaches past a blocked slot.
                        break;
                    }

                    result.Add(new PickerItem { Id = i, Name = (time + toTime).ToShortTimeString() });
                    i++;
                    toTime += TimeSpan.FromMinutes(Model.Interval);
                }
            }

            return result;
        }

        private async Task InitializeModel(string id)
        {
            // Held for the whole method, so the date, space and guest assignments below start no
            // extra refreshes; the one explicit Refresh does the loading.
            IsLoading = true;
            try
            {
            _amenityId = int.TryParse(id, out int parsedId) ? parsedId : 0;
            // The first load uses today at midnight, then the model's own date replaces it.
            SelectedDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            await Refresh();
            Title = $"Reserve - {Model?.Name}";
            // Splits minutes into hours and minutes, for example 150 becomes "Max Time: 2H:30M";
            // with a null model both parts format as empty.
            MaxReserveTime = string.Format("Max Time: {0}H:{1}M", Model?.MaxReserveTime / 60, Model?.MaxReserveTime % 60);

            if (Model != null)
            {
                SelectedDate = new DateTime(Model.Year, Model.Month, Model.Day);
            }

            Spaces = Model?.Spaces;
            // The Refresh above ran with whatever SelectedSpace held before this line. Setting the
            // space here only copies its id into Model.SpaceId.
            SelectedSpace = Spaces?.FirstOrDefault();

            var guests = new List<int>();
            // A null Model makes the comparison false, so no counts are added; MaxGuests 3 gives
            // 1, 2, 3.
            for (int i = 0; i < Model?.MaxGuests; i++)
            {
                guests.Add(i + 1);
            }

            // The placeholder with Id -1 and a blank name comes first and is selected by default,
            // so the user must pick a count before booking.
            var guestsPickerItem = new List<PickerItem> { new PickerItem { Id = -1, Name = "  " } };
            guestsPickerItem.AddRange(guests.Select(i =>
            {
                return new PickerItem { Id = i, Name = i.ToString() };
            }));

            Guests = guestsPickerItem;
            SelectedGuest = Guests.FirstOrDefault();
            SelectedIndex = 0;
            }
            finally
            {
                // Cleared even when loading fails, which turns automatic refreshes back on.
                IsLoading = false;
            }
        }
    }
}
