/*
 * Response wrapping a list of calendar event results.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;
using SelviRo.Calendar.Models;

namespace SelviRo.Calendar.DTOs
{
    public class CalendarEventDetailResponseDTO : IResponseDTO
    {
        /// <summary>
        /// The message lists start empty, while ListCalendarEventResponse stays null until
        /// something assigns it.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        public List<CalendarEventResponseDTO> ListCalendarEventResponse { get; set; }
    }
}
