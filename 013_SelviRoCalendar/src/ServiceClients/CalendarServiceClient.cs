/*
 * Fetches calendar events from the remote service.
 */
using System.Threading.Tasks;

using SelviRo.Calendar.Models;
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.Services;

namespace SelviRo.Calendar.ServiceClients
{
    public class CalendarServiceClient : ServiceClientBase, ICalendarServiceClient
    {

        public async Task<CalendarResponseDTO> GetCalendarData(CalendarCriteria calendarCriteria)
        {
            // Starts from the verification object supplied by ServiceClientBase and writes both
            // dates into it encrypted with EncryptionService.
            UserVerificationDTO userverificationDTO = GetEncryptedUserVerification();
            userverificationDTO.FromDate = EncryptionService.EncryptData(calendarCriteria.FromDate);
            userverificationDTO.ToDate = EncryptionService.EncryptData(calendarCriteria.Todate);

            // Posts the verification object, not the criteria, to GetNewCalenderEventsURL and
            // returns the typed response as received.
            var typedResponse = await Post<UserVerificationDTO, CalendarResponseDTO>(ServiceUrls.GetNewCalenderEventsURL, userverificationDTO, true);
            return typedResponse;
        }

       

    }
}
