/*
 * Bindable Xamarin.Forms surface for tenant-login and biometrics settings: the label, the title
 * and two flags are settable, while three flags and all three commands are get-only.
 */
using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels
{
    public interface IMyProfileTenantLoginsViewModel
    {
        string BiometricsLabel { get; set; }
        bool BioMetricLoginEnabled { get; }
        bool IsTenantLoginAllowed { get; set; }
        bool BiometricsEnabledOnDevice { get; set; }
        bool ShowTenantLoginSection { get; }
        bool SaveButtonEnabled { get; }
        Command SaveButtonTapped { get; }
        Command BiometricLoginTapped { get; }
        Command TenantLoginAllowedTapped { get; }
        string Title { get; set; }
    }
}
