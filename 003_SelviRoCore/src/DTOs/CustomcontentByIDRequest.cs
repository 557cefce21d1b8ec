/*
 * Requests custom content for one document, identified by DocumentIDString as text, within an
 * association, together with the caller's verification details.
 */
using SelviRo.Core.Models.Common;

namespace SelviRo.Core.DTOs
{
    public class CustomcontentByIDRequest : IRequestDto
    {
        public string DocumentIDString { get; set; }
        public int AssociationID { get; set; }

        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
