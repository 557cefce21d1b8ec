/*
 * Links a numeric event id and category id to start and end dates held as strings.
 */
namespace SelviRo.Calendar.Models
{
    public class CalendarEventsForNotification
    {
        public long EventId { get; set; }
        public int CategoryId { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }
}
