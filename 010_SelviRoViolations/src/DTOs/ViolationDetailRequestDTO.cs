/*
 * Request body asking the service for one violation's details by its id.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Violations.DTOs
{
	public class ViolationDetailRequestDTO : IRequestDto
	{
        public string ViolationID { get; set; }

		public UserVerificationDTO UserVerficationDTO { get; set; }
	}
}
