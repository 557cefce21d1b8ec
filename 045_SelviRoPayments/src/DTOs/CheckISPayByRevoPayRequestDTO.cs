/*
 * Request carrying only the caller's verification data, which stays null unless set.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Payments.DTOs
{
    public class CheckISPayByRevoPayRequestDTO : IRequestDto
    {
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
