/*
 * Request DTO for a convenience fee: the paying amount as text, a one-time flag and user
 * verification details.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Core.Models
{
	public class ConvenienceFeeRequest : IRequestDto
	{
		public string PayingAmount { get; set; }

		public bool IsOneTime { get; set; }

		public UserVerificationDTO UserVerficationDTO { get; set; }
	}
}
