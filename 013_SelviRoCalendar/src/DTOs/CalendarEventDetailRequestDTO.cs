/*
 * Request naming one category, as a string, plus the requesting user's verification data.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Calendar.DTOs
{
    public class CalendarEventDetailRequestDTO
    {
        public UserVerificationDTO UserVerfication { get; set; }
        public string CategoryID { get; set; }

    }
}
