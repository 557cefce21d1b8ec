/*
 * Asks for ledger lines between two dates, which callers send as month/day/year text.
 */
namespace SelviRo.Common.DTOs.Account
{
    using SelviRo.Core.DTOs;


    public class AccountInformationRequestDTO : IRequestDto
    {
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
