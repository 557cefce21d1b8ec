/*
 * Request carrying a user's correspondence and notice preferences and per-category notification
 * day counts. It also carries verification data and an IP address.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Calendar.DTOs
{
    public class CalendarNotificationRequestDTO : IRequestDto
    {
        /// <summary>
        /// The preference fields are ints, not bools.
        /// </summary>
        public int ReceiveCorrespondenceByEmail { get; set; }
        public int ReceiveCorrespondenceByMail { get; set; }
        public int BoardTaskSummary { get; set; }
        public int ReceiveStatements { get; set; }
        public int ReceiveNotice { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
        public List<CalendarCategoryNotificationDTO> ListCalendarCategoryNotification { get; set; }
        public string IPAddress { get; set; }

    }
}
