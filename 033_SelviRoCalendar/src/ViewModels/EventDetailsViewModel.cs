/*
 * Shows one calendar event's details, taken from the navigation parameters set when an event is
 * tapped on the calendar page. OnNavigatedTo copies the text fields and parses the start and end
 * strings into DateTime values. It then derives date and time strings and a single display range
 * from them. Each property raises a change only when its value actually differs.
 */
using Prism.Navigation;
using System;
using SelviRo.Core.Services;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;

namespace SelviRo.Calendar.ViewModels
{
    public class EventDetailsViewModel : ViewModelBase
    {
        #region Private Variables

        private string _subject;
        private string _location;                
        /// <summary>
        /// Parsed start and end times; the string date and time properties below are derived from
        /// these in OnNavigatedTo.
        /// </summary>
        private DateTime _startDateTime;
        private DateTime _endDateTime;
        private string _description;
        private string _startDate;
        private string _endDate;
        private string _startTime;
        private string _endTime;
        /// <summary>
        /// Combined range shown on the page, built last from the four date and time strings.
        /// </summary>
        private string _displayDateTime;

        #endregion

        #region -- Public properties --

        public EventDetailsViewModel(IConfigService configService) : base(configService)
        {
        }

        public string Subject
        {
            get { return _subject; }
            set
            {
                // Ordinal comparison treats null and empty as different, so switching between them
                // still raises a change.
                if(string.Equals(_subject, value, StringComparison.Ordinal))
                {
                    return;
                }
                _subject = value;
                OnPropertyChanged(nameof(Subject));
            }
        }

        public string Location
        {
            get { return _location; }
            set
            {
                if (string.Equals(_location, value, StringComparison.Ordinal))
                {
                    return;
                }
                _location = value;
                OnPropertyChanged(nameof(Location));
            }
        }

        public DateTime StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                // DateTime.Equals compares ticks only, so two values that differ only in Kind
                // count as equal and raise no change.
                if (DateTime.Equals(_startDateTime, value))
                {
                    return;
                }
                _startDateTime = value;
                OnPropertyChanged(nameof(StartDateTime));
            }
        }

        public DateTime EndDateTime
        {
            get { return _endDateTime; }
            set
            {
                if (DateTime.Equals(_endDateTime, value))
                {
                    return;
                }
                _endDateTime = value;
                OnPropertyChanged(nameof(EndDateTime));
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal))
                {
                    return;
                }
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public string StartDate
        {
            get { return _startDate; }
            set
            {
                if (string.Equals(_startDate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _startDate = value;
                OnPropertyChanged(nameof(StartDate));
            }
        }

        public string EndDate
        {
            get { return _endDate; }
            set
            {
                if (string.Equals(_endDate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _endDate = value;
                OnPropertyChanged(nameof(EndDate));
            }
        }

        public string StartTime
        {
            get { return _startTime; }
            set
            {
                if (string.Equals(_startTime, value, StringComparison.Ordinal))
                {
                    return;
                }
                _startTime = value;
                OnPropertyChanged(nameof(StartTime));
            }
        }

        public string EndTime
        {
            get { return _endTime; }
            set
            {
                if (string.Equals(_endTime, value, StringComparison.Ordinal))
                {
                    return;
                }
                _endTime = value;
                OnPropertyChanged(nameof(EndTime));
            }
        }

        public string DisplayDateTime
        {
            get { return _displayDateTime; }
            set
            {
                if (string.Equals(_displayDateTime, value, StringComparison.Ordinal))
                {
                    return;
                }
                _displayDateTime = value;
                OnPropertyChanged(nameof(DisplayDateTime));
            }
        }

        #endregion
        
        #region -- Overrides --

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // Values are read in this order, so if parsing a time throws, the fields set
                // before it keep their new values and the rest keep their old ones.
                Subject = parameters.GetValue<string>("subject");
                Location = parameters.GetValue<string>("location");
                // Parsing uses the current culture, in which CalendarViewModel formats the times.
                StartDateTime = Convert.ToDateTime(parameters.GetValue<string>("starttime"));
                // A null string converts to DateTime.MinValue rather than throwing, while text
                // that does not parse throws a FormatException that the catch below handles.
                EndDateTime = Convert.ToDateTime(parameters.GetValue<string>("endtime"));
                Description = parameters.GetValue<string>("description");
                // These formats use the current culture, so the slash becomes the culture's date
                // separator and tt becomes its AM or PM designator; hh is the 12-hour clock, so
                // 14:05 shows as 02:05 PM.
                StartDate = StartDateTime.ToString("MM/dd/yyyy");
                StartTime = StartDateTime.ToString("hh:mm tt");
                EndDate = EndDateTime.ToString("MM/dd/yyyy");
                EndTime = EndDateTime.ToString("hh:mm tt");

                // Subtracts the date parts only, so the time of day is ignored. For example, 11
                // PM to 1 AM the next day gives Days = 1.
                TimeSpan span = EndDateTime.Date - StartDateTime.Date;
                // Events on one calendar day show the date once, for example MM/dd/yyyy 09:00 AM -
                // 05:30 PM, while a later end date repeats the date. An end date before the start
                // date gives negative Days and also uses the short form.
                if (span.Days > 0)
                {
                    DisplayDateTime = StartDate + " " + StartTime + " - " + EndDate + " " + EndTime;
                }
                else
                {
                    DisplayDateTime = StartDate + " " + StartTime + " - " + EndTime;
                }
            }
            catch (Exception ex)
            {
                // Errors go to the shared exception service, tagged with this class and method
                // name as their source.
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(EventDetailsViewModel), nameof(OnNavigatedTo)));
            }            
        }
        #endregion
    }
}
