/*
 * Sends a password reset request and returns the resulting user.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.Login;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.Services.Login
{
    public interface IResetPasswordService
    {
        Task<UserDto> ResetPassword(ResetPasswordCriteria forgotCriteria);
    }
}
