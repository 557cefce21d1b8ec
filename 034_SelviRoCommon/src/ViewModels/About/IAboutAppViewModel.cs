/*
 * Three read-only texts and two commands; the two button labels pair with the two tap commands.
 */
using Xamarin.Forms;

namespace SelviRo.Common.ViewModels.About
{
    /// <summary>
    /// What the about page binds.
    /// </summary>
    public interface IAboutAppViewModel
    {
        string PrivacyPolicyButtonText { get; }
        string TermsAndConditionsButtonText { get; }
        string VersionAndBuild { get; }
        Command OnPrivacyPolicyTapped { get; }
        Command OnTermsAndConditionsTapped { get; }
    }
}
