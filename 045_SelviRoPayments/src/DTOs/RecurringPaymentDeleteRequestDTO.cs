/*
 * Request naming the recurring payment to delete, plus verification data; both are null unless
 * set.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Payments.DTOs
{
    public class RecurringPaymentDeleteRequestDTO : IRequestDto
    {
        public string PaymentID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
