/*
 * Request naming the recurring payment to load, with verification data; both start null.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Payments.DTOs
{
    public class RecurringPaymentDetailRequestDTO : IRequestDto
    {
        public string PaymentID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
