/*
 * Request that carries only the caller's verification data for a block check.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Payments.DTOs
{
    public class CheckBlockPayleasePaymentRequestDTO : IRequestDto
    {

        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
