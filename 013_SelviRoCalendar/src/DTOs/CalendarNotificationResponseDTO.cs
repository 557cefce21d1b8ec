/*
 * Result of saving notification settings.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Calendar.DTOs
{
    public class CalendarNotificationResponseDTO : IResponseDTO
    {
        /// <summary>
        /// Allocates both message lists so callers can add to them without a null check; Saved
        /// starts false.
        /// </summary>
        public CalendarNotificationResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }

        public bool Saved { get; set; }
        public List<ValidationMessage> ValidationMessages
        { get; set; }

        public List<ExceptionMessage> ExceptionMessages
        { get; set; }
    }
}
