/*
 * Posts a password reset request to the ServiceUrls reset address and returns the UserDto reply; a
 * null request returns null without any call.
 */
using System.Threading.Tasks;
using SelviRo.Common.DTOs.Login;
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;

namespace SelviRo.Common.ServiceClients
{
    public class ResetPasswordServiceClient : ServiceClientBase, IResetPasswordServiceClient
    {
        public async Task<UserDto> Password(ResetPasswordCriteriaDto forgotDto)
        {
            return forgotDto is null ? null : await Post<ResetPasswordCriteriaDto, UserDto>(ServiceUrls.ResetPasswordUrl, forgotDto);
        }
    }
}
