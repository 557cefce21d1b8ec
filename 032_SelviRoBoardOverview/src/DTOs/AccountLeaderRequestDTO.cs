/*
 * Request body carrying a ledger history identifier together with a user verification payload.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.BoardOverview.DTOs
{
    public class AccountLeaderRequestDTO : IRequestDto
    {
        public string HistoryID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
