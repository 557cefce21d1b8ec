/*
 * Answers a by-ID content request with the user's full name, the matching document entries, and
 * validation and exception message lists.
 */
using System.Collections.Generic;

namespace SelviRo.Core.DTOs
{
    public class CustomcontentByIDResponse: IResponseDTO
    {
        public string UserFullName { get; set; }

        public List<WSCCTDocumentsMobileAppListDTO> WSCCTDocumentsMobileAppListDTO { get; set; }

        public List<ValidationMessage> ValidationMessages { get; set; }

        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
