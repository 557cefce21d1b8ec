/*
 * Declares an asynchronous lookup that returns calendar response data for the given date criteria.
 */
using System.Threading.Tasks;
using SelviRo.Calendar.Models;

namespace SelviRo.Calendar.Services
{
    public interface ICalendarService
    {
        Task<CalendarResponseDTO> GetCalendarData(CalendarCriteria calendarCriteria);
    }
}
