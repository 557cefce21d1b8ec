/*
 * Request body for the login-change call; ProfileService fills both strings with encrypted values.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Profile.DTOs
{
    public class ChangePasswordRequestDTO : IRequest
    {
        public string NewPassword { get; set; }

        public string NewEmailAddress { get; set; }

        public UserVerificationDTO UserVerfication { get; set; }
    }
}
