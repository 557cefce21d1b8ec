/*
 * Two validated fields and four switches, with read-only biometric flags and commands for signing
 * in, registering, resetting the password, biometric sign-in, each switch and the info popup.
 */
using SelviRo.Core.Models;
using Xamarin.Forms;

namespace SelviRo.Common.ViewModels.Login
{
    /// <summary>
    /// What the sign-in page binds.
    /// </summary>
    public interface ILoginViewModel
    {
        ValidatableObject<string> Email { get; set; }
        ValidatableObject<string> Password { get; set; }
        bool RememberMe { get; set; }
        bool EnableBiometrics { get; set; }
        bool ShowBiometricsSwitch { get; }
        bool ShowFaceId { get; }
        Command LoginRequested { get; }
        Command RegistrationRequested { get; }
        Command ResetPasswordRequest { get; }
        Command BiometricLoginTapped { get; }
        Command RememberMeToggled { get; }
        Command EnableBiometricsToggled { get; }
        Command OnInfoTapped { get; }
    }
}
