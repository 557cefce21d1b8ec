/*
 * Extends the phone fields with the user's first and last name, a tenant-section flag and
 * verification details for a request.
 */
using SelviRo.Core.Models.Common;

namespace SelviRo.Core.DTOs
{
    public class PhoneNumberRequestDTO : PhoneNumberDTO, IRequestDto
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public UserVerificationDTO UserVerficationDTO { get; set; }

        public bool ShowTenantSection { get; set; }
    }
}
