/*
 * Sends a login request and returns the matching user accounts. First it sets the login object's
 * IPAddress from IIPService. Then it posts the object to the "api/auth" endpoint through
 * IApiService.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;

namespace SelviRo.Auth.Services
{
    public class AuthService : IAuthService
    {
        private readonly IIPService _ipService;
        private readonly IApiService _apiService;

        public AuthService(IIPService ipService, IApiService apiService)
        {
            _ipService = ipService;
            _apiService = apiService;
        }
        
        public async Task<IEnumerable<UserDto>> FetchLogins(ILogin login)
        {
            try
            {
                // The caller's object is changed in place, so the IP value stays on it after the
                // call.
                login.IPAddress = _ipService.GetIP();

                return await _apiService.LoginAsync<ILogin, UserDto>("api/auth", login);
            }
            catch (Exception ex)
            {
                // The exception is only written to the console and then rethrown unchanged, so
                // AuthViewModel.Login still sees the failure.
                Console.WriteLine(ex);
                throw;
            }
        }
    }
}
