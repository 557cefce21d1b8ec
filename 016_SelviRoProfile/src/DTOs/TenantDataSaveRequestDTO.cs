/*
 * Request to save whether tenant login is allowed, along with the user's verification data.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Profile.DTOs
{
    public class TenantDataSaveRequestDTO : IRequestDto
    {
        public bool IsTenantAllowed { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
