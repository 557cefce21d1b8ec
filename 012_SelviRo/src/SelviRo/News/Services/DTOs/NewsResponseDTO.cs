/*
 * Carries a news reply: a message detail list, plus validation and exception lists that start
 * empty while the detail list starts null.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.News.Services.DTOs
{
    public class NewsResponseDTO : IResponseDTO
    {
        public List<ListMessageDetailDTO> ListMessageDetailDTO { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
