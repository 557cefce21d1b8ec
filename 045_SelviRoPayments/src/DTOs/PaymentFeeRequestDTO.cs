/*
 * Fee request for a total amount. Its verification object is created up front, so it starts
 * non-null.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Payments.DTOs
{
    public class PaymentFeeRequestDTO : IRequestDto
    {
        public decimal TotalPaymentAmount { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; } = new UserVerificationDTO();
    }
}
