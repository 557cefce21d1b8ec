/*
 * Response holding calendar categories and user categories together with message lists.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Calendar.DTOs
{
    public class CalendarDetailResponseDTO : IResponseDTO
    {
        /// <summary>
        /// Both message lists start empty, but the two category lists stay null until something
        /// assigns them.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        public List<CalendarCategoryDTO> ListCalendarCategoryDTO { get; set; }
        public List<UserCategoryDTO> ListUserCategoryDTO { get; set; }
    }
}
