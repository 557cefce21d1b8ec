/*
 * Loads one month of calendar events and their categories from ICalendarService, then shows the
 * events that match the chosen category. Changing SelectedDate starts a new month load, either
 * directly or through the previous and next month commands. Each load replaces the category list
 * and resets the selection to an all-categories entry, and that entry's setter filters the stored
 * events into CalendarEventData. A counter shared by the load methods lets only the newest load
 * publish results, so a slow response for an earlier month cannot overwrite a later one. Tapping
 * an event opens the details page, passing its fields as navigation parameters.
 */
using SelviRo.Calendar.Models;
using SelviRo.Calendar.Services;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Xamarin.Essentials;
using Xamarin.Forms;
using static SelviRo.Core.Models.TabParentTypes;
using Prism.Navigation.TabbedPages;
using SelviRo.Config.Models;
using SelviRo.Core.Models;

namespace SelviRo.Calendar.ViewModels
{
    public class CalendarViewModel : ParentTabBaseViewModel, ITabParentViewModel<SelviRo.Core.Models.TabParentTypes.Calendar>
    {
        #region Private Variables

        private readonly ICalendarService _calendarService;
        /// <summary>
        /// Every event returned for the loaded month, unfiltered; SetCalendarData reads it to build
        /// CalendarEventData, and it is replaced on each successful load or emptied when the latest
        /// load fails.
        /// </summary>
        private List<CalendarEventResponseDTO> _calendarEvents;

        private DateTime _selectedDate;
        /// <summary>
        /// Becomes true only after the first load in OnNavigatedTo finishes without throwing, so a
        /// failed first load is tried again on the next navigation to this page.
        /// </summary>
        private bool _initialized;
        private CalendarCategory _selectedCategory;

        #endregion

        #region -- Public properties --

        public CalendarViewModel(ICalendarService calendarService, IConfigService configService) : base(configService)
        {
            // Set on the field rather than the property so that construction does not start a
            // month load.
            _selectedDate = DateTime.Now;
            NoEventsFoundText = StringResources.NoEventsFound;
            // Registers this instance with a container-controlled lifetime, so later resolutions
            // of ITabParentViewModel for the calendar tab return this same view model.
            AppCache.AppContainer.RegisterInstance<ITabParentViewModel<SelviRo.Core.Models.TabParentTypes.Calendar>>(this, new Unity.Lifetime.ContainerControlledLifetimeManager());

            _calendarService = calendarService;
            // Uses the configured calendar title unless it is missing, empty or whitespace, in
            // which case the localized default title is used.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.Calendar?.Title) ? StringResources.CalendarPageTitle : ConfigService.ConfigDetails.Calendar.Title;
        }

        private List<CalendarCategory> _calendarCategoryData;
        public List<CalendarCategory> CalendarCategoryData
        {
            get { return _calendarCategoryData; }
            set 
            { 
                // Lists compare by reference here, so assigning a new list raises the change even
                // when its contents match the old one.
                if (Equals(_calendarCategoryData, value))
                {
                    return;
                }

                _calendarCategoryData = value;                
                OnPropertyChanged(nameof(CalendarCategoryData));
            }
        }

        private List<CalendarEventResponseDTO> _calendarEventData;
        public List<CalendarEventResponseDTO> CalendarEventData
        {
            get { return _calendarEventData; }
            set
            {
                if (Equals(_calendarEventData, value))
                {
                    return;
                }

                _calendarEventData = value;                
                OnPropertyChanged(nameof(CalendarEventData));
            }
        }

        public string NoEventsFoundText { get; }

        private bool _noEventsFound;
        public bool NoEventsFound
        {
            get { return _noEventsFound; }
            set
            {
                if (_noEventsFound == value)
                    return;

                _noEventsFound = value;
                OnPropertyChanged(nameof(NoEventsFound));
            }
        }
        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                // DateTime equality compares ticks, so a change in time of day, not only in month,
                // passes this check and starts a reload.
                if (DateTime.Equals(_selectedDate, value))
                {
                    return;
                }

                try
                {
                    _selectedDate = value;
                    // Both command properties build a new Command on each read, so raising their
                    // change makes bindings fetch fresh instances.
                    OnPropertyChanged(nameof(OnPreviousMonthTapped));
                    OnPropertyChanged(nameof(OnNextMonthTapped));
                    OnPropertyChanged(nameof(SelectedDate));

                    // The load is not awaited here. LoadCalendarData logs its own failures and
                    // ignores results of loads that a later month change has superseded.
                    LoadCalendarData(_selectedDate);
                }
                catch (Exception ex)
                {
                    AppCache.Logger.Log(ex);
                }
            }
        }

        public CalendarCategory SelectedCategory
        {
            get
            {
                return _selectedCategory;
            }
            set
            {
                if (Equals(_selectedCategory, value))
                {
                    return;
                }

                try
                {
                    _selectedCategory = value;                    
                    OnPropertyChanged(nameof(SelectedCategory));
                    SetCalendarData(_selectedCategory);
                }
                catch (Exception ex)
                {
                    AppCache.Logger.Log(ex);
                }
            }
        }

        public override HelpTextModule HelpTextModuleName { get; } = Core.Enums.HelpTextModule.CALENDAR;

        public Command OnPreviousMonthTapped => new Command(
            () =>
            {
                // AddMonths keeps the day where it can and otherwise clamps it to the month's last
                // day, so March 31 minus one month gives February 28 or 29.
                SelectedDate = SelectedDate.AddMonths(-1);
            });

        public Command OnNextMonthTapped => new Command(
            () =>
            {
                SelectedDate = SelectedDate.AddMonths(1);
            });
            
        public Command OnCalendarItemSelected => new Command(
            item => 
            {
                try
                {
                    // Only event items start navigation; any other selected object is ignored.
                    if (item is CalendarEventResponseDTO calendarEventDataItem)
                    {
                        MainThread.BeginInvokeOnMainThread (async () =>
                        {
                            // Times are sent as strings in the current culture's general format.
                            // EventDetailsViewModel parses them back with Convert.ToDateTime under
                            // the current culture, so the two formats must stay compatible.
                            var navParams = new NavigationParameters
                            {
                                {  "subject", calendarEventDataItem.Subject },
                                {  "location", calendarEventDataItem.Location },
                                {  "starttime", calendarEventDataItem.StartTime.ToString("G") },
                                {  "endtime", calendarEventDataItem.EndTime.ToString("G") },
                                {  "description", calendarEventDataItem.Description },
                            };
                            await NavigationService.NavigateAsync(nameof(Views.EventDetailsPage), navParams);
                        });
                    }
                }
                catch (Exception ex)
                {
                    AppCache.Logger.Log(ex);
                }
            });

        public Core.Models.TabIdentifiers TabId => BaseTabType.ParentTab;

        #endregion

        #region -- Overrides --

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (!_initialized)
            {
                // The first load uses the current time rather than SelectedDate and keeps IsBusy
                // set while it is awaited; later loads come from SelectedDate changes.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        await GetCalendarData(DateTime.Now);
                        _initialized = true;
                    }
                    catch (Exception ex)
                    {
                        AppCache.Logger.Log(ex);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            }

            base.OnNavigatedTo(parameters);
        }

        #endregion

        #region -- Private helpers --

        /// <summary>
        /// Counts started loads. GetCalendarData takes a new number at its start, and a load whose
        /// number is no longer the latest drops its response. For example, moving to February and
        /// then quickly to March gives loads n and n+1, and a February response arriving after the
        /// March load began is discarded.
        /// </summary>
        private int _loadVersion;

        private async void LoadCalendarData(DateTime selectedDate)
        {
            // GetCalendarData increments _loadVersion before its first await, so reading the
            // counter after this call yields this load's own number, whereas reading it first
            // would give the previous number.
            var task = GetCalendarData(selectedDate);
            var version = _loadVersion;
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                AppCache.Logger.Log(ex);
                // Only the newest load clears the lists on failure, so an older load's error
                // cannot wipe events that a later load has shown.
                if (version == _loadVersion)
                {
                    _calendarEvents = new List<CalendarEventResponseDTO>();
                    CalendarEventData = new List<CalendarEventResponseDTO>();
                }
            }
        }

        private async Task GetCalendarData(DateTime selectedDate)
        {
            var version = ++_loadVersion;
            DateTime begindate = new DateTime(selectedDate.Year, selectedDate.Month, 1);
            // For any day in March this gives March 1 through March 31; adding a month and then
            // subtracting a day finds the last day, including 28 or 29 in February.
            DateTime enddate = begindate.AddMonths(1).AddDays(-1);
            
            // Invariant culture keeps the slashes and colons literal whatever the device culture
            // is, and the end string carries a fixed 23:59:59 so the whole last day falls inside
            // the range.
            var criteria = new CalendarCriteria(begindate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), enddate.ToString("MM/dd/yyyy 23:59:59", CultureInfo.InvariantCulture));                        
            var calendarResponse = await _calendarService.GetCalendarData(criteria);
            if (version != _loadVersion)
            {
                return;
            }

            _calendarEvents = calendarResponse.ListCalendarEventResponse;
            // ID "0" is the marker that SetCalendarData treats as all categories, and this entry
            // is always first in the list.
            var defaultCategory = new CalendarCategory { CategoryID = "0", CategoryText = "All Categories", AssociationID = "0" };
            var calendarCategoryData = new List<CalendarCategory> { defaultCategory };
            calendarCategoryData.AddRange(calendarResponse.ListCalendarCategory);           
            CalendarCategoryData = calendarCategoryData;
            // Assigning through the property runs its setter, which calls SetCalendarData to
            // refill CalendarEventData for the new selection.
            SelectedCategory = CalendarCategoryData[0];
        }

        private void SetCalendarData (CalendarCategory category)
        {
            try
            {
                // A null category leaves the shown events and NoEventsFound as they were.
                if (category != null)
                {
                    List<CalendarEventResponseDTO> selectedEvents = new List<CalendarEventResponseDTO> ();
                    // If no load has stored events yet, _calendarEvents is null and reading Count
                    // throws; the catch below logs this and the shown lists stay unchanged.
                    for (int i = 0; i <= _calendarEvents.Count - 1; i++)
                    {
                        // Category IDs are compared as strings with ==, so matching is ordinal and
                        // case-sensitive.
                        if (category.CategoryID == "0" || _calendarEvents[i].CategoryID == category.CategoryID)
                        {
                            selectedEvents.Add(_calendarEvents[i]);
                        }
                    }
                    CalendarEventData = selectedEvents;
                    NoEventsFound = !selectedEvents.Any();
                }
            }
            catch (Exception ex)
            {
                AppCache.Logger.Log(ex);
            }
        }

        #endregion
    }
}
