/*
 * Date-range criteria for a calendar query, carrying user verification alongside it.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Calendar.DTOs
{
    public class CalendarCriteriaDto
    {
        public string FromDate { get; set; }

        public string Todate { get; set; }

        public UserVerificationDTO UserVerfication { get; set; }
        /// <summary>
        /// Creates UserVerfication up front so a new instance never has it null.
        /// </summary>
        public CalendarCriteriaDto()
        {UserVerfication= new UserVerificationDTO();
        }
        
    }
}
