/*
 * Request for stored RevoPay token details, carrying only verification data.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Payments.DTOs
{
    public class RevopayTokenDetailRequestDTO : IRequestDto
    {
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
