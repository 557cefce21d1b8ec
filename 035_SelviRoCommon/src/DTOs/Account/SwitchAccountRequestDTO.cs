/*
 * Pairs the target login and property with verification data for an account switch.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Common.DTOs.Account
{
    public class SwitchAccountRequestDTO : IRequest
    {
        public SwitchAccountDTO SwitchAccount { get; set; }
        public UserVerificationDTO UserVerfication { get; set; }
    }
}
