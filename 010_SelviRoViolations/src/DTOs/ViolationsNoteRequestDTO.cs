/*
 * Request body adding a text note to a violation, identified by ViolationID.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Violations.DTOs
{
    public class ViolationsNoteRequestDTO : IRequestDto
    {
        public string ViolationID { get; set; }
        public string Note { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
	}
}
