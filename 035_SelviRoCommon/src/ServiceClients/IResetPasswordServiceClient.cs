/*
 * Declares sending of a password reset request; the implementation returns null on null input.
 */
using System.Threading.Tasks;
using SelviRo.Common.DTOs.Login;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.ServiceClients
{
    public interface IResetPasswordServiceClient
    {
        Task<UserDto> Password(ResetPasswordCriteriaDto forgotDto);
    }
}
