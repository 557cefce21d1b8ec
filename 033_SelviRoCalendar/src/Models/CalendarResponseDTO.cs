/*
 * Wraps one calendar response: the category list and event list, plus lists of validation and
 * exception messages.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SelviRo.Core.DTOs;

namespace SelviRo.Calendar.Models
{
	public class CalendarResponseDTO : IResponseDTO
	{
		public List<CalendarCategory> ListCalendarCategory { get; set; }
        public List<CalendarEventResponseDTO> ListCalendarEventResponse { get; set; }
		public List<ValidationMessage> ValidationMessages { get; set; }
		public List<ExceptionMessage> ExceptionMessages { get; set; }
	}
    
}
