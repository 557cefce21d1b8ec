/*
 * A response returning custom content document entries along with validation and exception message
 * lists, fulfilling IResponseDTO.
 */
using System.Collections.Generic;

namespace SelviRo.Core.DTOs
{
    public class CustomContentResponseDTO:IResponseDTO
    {
        public List<WSCCTDocumentsMobileAppListDTO> WSCCTDocumentsMobileAppListDTO { get; set; }

        public List<ValidationMessage> ValidationMessages { get; set; }

        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
