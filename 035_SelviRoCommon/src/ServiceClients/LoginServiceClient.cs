/*
 * Posts login criteria to the service and returns the user data.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.Login;
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;

namespace SelviRo.Common.ServiceClients
{
    public class LoginServiceClient : ServiceClientBase, ILoginServiceClient
    {
        public async Task<UserDto> Login(LoginCriteriaDto loginDto)
        {
            // Null criteria yield null with no request sent; unlike the other clients, this call
            // uses a literal path rather than a ServiceUrls entry.
            if (!(loginDto is null))
            {
                return await Post<LoginCriteriaDto, UserDto>("/UserService/MobileLogin", loginDto);
            }

            return null;
        }
    }
}
