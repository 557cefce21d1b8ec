/*
 * Holds the relative endpoint path used for calendar event requests.
 */
namespace SelviRo.Calendar
{
    public static class ServiceUrls
    {
        public static readonly string GetNewCalenderEventsURL = "/CalendarService/GetCalendarEventNew/";
    }



}
