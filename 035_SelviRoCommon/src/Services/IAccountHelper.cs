/*
 * Declares one asynchronous step that initializes the user from a UserDto.
 */
using System.Threading.Tasks;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.Services
{
    public interface IAccountHelper
    {
        Task InitializeUser(UserDto userDto);
    }
}
