/*
 * Fetches the terms, the privacy policy and the about details asynchronously; the version and
 * build texts come back synchronously.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.About;

namespace SelviRo.Common.Services.About
{
    public interface IAboutAppService
    {
        Task<TermsAndConditionResponseDTO> GetTermsAndConditions();
        Task<PrivacyPolicyAgreementResponseDTO> GetPrivacyPolicy();
        Task<AboutApp> GetAboutAppInfo();
        string GetAppVersion();
        string GetAppBuild();
        string GetVersionAndBuild();
    }
}
