/*
 * Contract for asynchronously fetching the user records for a given login.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.Auth.Services
{
    public interface IAuthService
    {
        Task<IEnumerable<UserDto>> FetchLogins(ILogin login);
    }
}
