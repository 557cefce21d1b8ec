using System.Threading.Tasks;
using Xamarin.Forms;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;
using Device = Xamarin.Forms.Device;
using SelviRo.Core.Localization;

namespace SelviRo.Common.Services
{
    /// <summary>
    /// Biometric Login Service
    /// This class implements the Interface defined in the Core and then can be accessed anywhere through DI.
    /// </summary>
    public class BiometricLoginService : SelviRo.Core.Services.IBiometricLoginService
    {
        private readonly SelviRo.Core.Services.IDialogService _dialogService;

        public BiometricLoginService(SelviRo.Core.Services.IDialogService dialogService)
        {
            _dialogService = dialogService;
        }

        /// <summary>
        /// Is biometric service available?
        /// </summary>
        /// <returns></returns>
        public async Task<bool> IsAvailable()
        {
            // Passing true lets alternative device authentication count as available. Any result
            // other than Available clears the stored biometric token.
            bool result = await CrossFingerprint.Current.GetAvailabilityAsync(true) == FingerprintAvailability.Available;
            if (!result)
            {
                SelviRo.Core.Services.AppCache.BiometricToken = null;
            }
            return result;
        }

        /// <summary>
        /// Authenticate using the phone finger print service
        /// </summary>
        /// <param name="showSuccess">True if to show the success message, false otherwise</param>
        /// <returns></returns>
        public async Task<SelviRo.Core.Models.BiometricResult> Authenticate(bool showSuccess = false)
        {
            // The prompt uses the app name as its title and a localized text as the reason.
            FingerprintAuthenticationResult authResult = await CrossFingerprint.Current.AuthenticateAsync(new AuthenticationRequestConfiguration(AppInfo.Name, StringResources.App_Validate_Biometrics));
            // NotAvailable shows a dialog pointing to the settings, clears the token and returns
            // Failed rather than Unavailable.
            if (authResult.Status == FingerprintAuthenticationResultStatus.NotAvailable)
            {
                await _dialogService.ShowNotification(StringResources.App_BioMetrics_NotAvailable_Dialog_Title, StringResources.App_BioMetricsEnableSettings, StringResources.DialogOKButton);
                SelviRo.Core.Services.AppCache.BiometricToken = null;
                return Core.Models.BiometricResult.Failed;
            }

            if (authResult.Status == FingerprintAuthenticationResultStatus.Succeeded)
            {
                // Show success dialog for a quick secure login
                if (showSuccess)
                {
                    await _dialogService.ShowNotification(StringResources.App_BiometricsSuccessTitle, StringResources.App_BiometricsSuccessMessage, StringResources.DialogOKButton);
                }
                return Core.Models.BiometricResult.Success;
            }

            // Cancelling keeps the biometric token so a later attempt can still use it.
            if (authResult.Status == FingerprintAuthenticationResultStatus.Canceled)
            {
                return Core.Models.BiometricResult.Canceled;
            }

            // Any other status, including a failed match, clears the token and returns
            // Unavailable.
            SelviRo.Core.Services.AppCache.BiometricToken = null;
            return Core.Models.BiometricResult.Unavailable;
        }
    }
}
