/*
 * Contract for fetching calendar data through a service client.
 */
using System.Threading.Tasks;

using SelviRo.Calendar.Models;

namespace SelviRo.Calendar.ServiceClients
{
    public interface ICalendarServiceClient
    {
        Task<CalendarResponseDTO> GetCalendarData(CalendarCriteria calendarCriteria);
    }
}
