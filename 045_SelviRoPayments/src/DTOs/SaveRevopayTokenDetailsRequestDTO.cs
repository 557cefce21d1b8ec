/*
 * Request to save RevoPay token details: amount, token, last four card digits, expiry and ids, all
 * as strings. The verification data stays null unless set.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Payments.DTOs
{
    public class SaveRevopayTokenDetailsRequestDTO : IRequestDto
    {
        public string PayingAmount { get; set; }
        public string TokenID { get; set; }
        public string CardlastFourDigit { get; set; }
        public string Expire { get; set; }
        public string CustomerID { get; set; }
        public string txtmgmtcode { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
