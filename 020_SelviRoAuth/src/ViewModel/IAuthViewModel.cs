/*
 * View-model contract for the login screen: credentials, remember-me flag, candidate users, and
 * commands for login, password reset and remember-me.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SelviRo.Auth.ViewModel
{
    public interface IAuthViewModel : IViewModel
    {
        IEnumerable<UserDto> Users { get; set; }

        string Username { get; set; }

        string Password { get; set; }

        bool RememberMe { get; set; }

        Command LoginCommand { get; }

        Command ResetPasswordCommand { get; }

        Command RememberMeCommand { get; }
    }
}
