/*
 * Represents one calendar event as the service returns it, with nullable numeric codes, and
 * derives two display strings from StartTime and EndTime.
 */
using System;

namespace SelviRo.Calendar.Models
{
    public class CalendarEventResponseDTO
    {
        public string Subject { get; set; }
        public string Description { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string ImageID { get; set; }
        public string CategoryID { get; set; }
        public string ImageName { get; set; }
        public string ImageDescription { get; set; }
        public string AssociationID { get; set; }
        public DateTime StartTimeEdit { get; set; }
        public DateTime EndTimeEdit { get; set; }
        public string RecurrenceInfo { get; set; }
        public string CalendarEventID { get; set; }
        public int? EventType { get; set; }
        public int? Label { get; set; }
        public bool AllDay { get; set; }
        public string Location { get; set; }
        public int? Status { get; set; }
        public string ReminderInfo { get; set; }
        public string txtCategory { get; set; }

        public string StartDayOfWeek3Char
        {
            get
            {
                // Takes the first three letters of the DayOfWeek enum name and uppercases them, so
                // a Wednesday start gives "WED"; ToUpper follows the current culture.
                return StartTime.DayOfWeek.ToString().Substring(0, 3).ToUpper();
            }
        }

        public string TimeLabel
        {
            get
            {
                // Formats both times on a 12-hour clock with an AM/PM designator, so 14:05 to
                // 15:30 gives "02:05 PM - 03:30 PM"; the designator text follows the current
                // culture.
                return StartTime.ToString("hh:mm tt") + " - " + EndTime.ToString("hh:mm tt");
            }
        }
    }
}
