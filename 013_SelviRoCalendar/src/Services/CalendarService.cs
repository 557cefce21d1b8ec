/*
 * Service layer that passes calendar criteria on to ICalendarServiceClient, which is supplied
 * through the constructor. The user data service goes to ServiceBase.
 */
using System.Threading.Tasks;

using SelviRo.Calendar.ServiceClients;
using SelviRo.Calendar.Models;
using SelviRo.Core.Services;

namespace SelviRo.Calendar.Services
{
    public class CalendarService : ServiceBase, ICalendarService
    {
        private readonly ICalendarServiceClient _calendarServiceClient;

        public CalendarService(ICalendarServiceClient calendarServiceClient, IUserDataService userDataService)
            : base(userDataService)
        {
            _calendarServiceClient = calendarServiceClient;
        }

        public async Task<CalendarResponseDTO> GetCalendarData(CalendarCriteria calendarCriteria)
        {
            // A null criteria object gets a null result, so the client is never called; callers
            // must handle null as well as a response.
            if (calendarCriteria == null)
            {
                return null;
            }

            return await _calendarServiceClient.GetCalendarData(calendarCriteria);
        }

    }
}
