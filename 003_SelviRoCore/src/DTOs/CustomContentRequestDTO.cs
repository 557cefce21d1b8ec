/*
 * A request carrying a list of custom content document entries plus the user verification details
 * attached to IRequestDto requests.
 */
using SelviRo.Core.Models.Common;
using System.Collections.Generic;

namespace SelviRo.Core.DTOs
{
    public class CustomContentRequestDTO: IRequestDto
    {
        public List<WSCCTDocumentsMobileAppListDTO> WSCCTDocumentsMobileAppListDTO { get; set; }
        
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
