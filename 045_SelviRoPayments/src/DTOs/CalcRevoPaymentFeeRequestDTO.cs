/*
 * Request for a fee calculation from a paying amount and a card type, both passed as strings.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Payments.DTOs
{
    public class CalcRevoPaymentFeeRequestDTO : IRequestDto
    {

        public string PayingAmount { get; set; }
        public string CardType { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
