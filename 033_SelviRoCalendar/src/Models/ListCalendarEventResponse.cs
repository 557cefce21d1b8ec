/*
 * Mirrors the fields of CalendarEventResponseDTO for one calendar event, but types the image,
 * recurrence, event-type, label, status and reminder fields as object. Those fields hold whatever
 * value is assigned, including null, and readers must cast them. The class has no derived display
 * properties.
 */
using System;

using Xamarin.Forms;

namespace SelviRo.Calendar.Models
{
    public class ListCalendarEventResponse
    {
        public string Subject { get; set; }
        public string Description { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public object ImageID { get; set; }
        public string CategoryID { get; set; }
        public object ImageName { get; set; }
        public object ImageDescription { get; set; }
        public string AssociationID { get; set; }
        public DateTime StartTimeEdit { get; set; }
        public DateTime EndTimeEdit { get; set; }
        public object RecurrenceInfo { get; set; }
        public string CalendarEventID { get; set; }
        public object EventType { get; set; }
        public object Label { get; set; }
        public bool AllDay { get; set; }
        public string Location { get; set; }
        public object Status { get; set; }
        public object ReminderInfo { get; set; }
        public string txtCategory { get; set; }

    }
}
