/*
 * Declares logging in, with the user's data returned as UserDto.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.Login;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.ServiceClients
{
    public interface ILoginServiceClient
    {
        Task<UserDto> Login(LoginCriteriaDto loginDto);
    }
}
