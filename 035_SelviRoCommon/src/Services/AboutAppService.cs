/*
 * Serves the About screen data. The privacy policy and terms requests pass straight through to the
 * about service client and return its DTOs unchanged. GetAboutAppInfo gathers the app title from
 * the customization settings, decrypts the policy and terms text, and adds the installed version.
 * Version and build strings come from Xamarin.Essentials VersionTracking.
 */
using System;
using System.Threading.Tasks;
using SelviRo.Common.Models.About;
using SelviRo.Common.ServiceClients;
using SelviRo.Core.AppCustomization.DTOs;
using SelviRo.Core.Services;
using Xamarin.Essentials;

namespace SelviRo.Common.Services
{
    public class AboutAppService : ServiceBase, About.IAboutAppService
    {
        private readonly IAppCustomizationService _appCustomizationService;
        private readonly IAboutServiceClient _serviceClient;

        public AboutAppService(IAboutServiceClient serviceClient, IUserDataService userDataService, IAppCustomizationService appCustomizationService) : base(userDataService)
        {
            _serviceClient = serviceClient;
            _appCustomizationService = appCustomizationService;
        }

        public Task<TermsAndConditionResponseDTO> GetTermsAndConditions()
        {
            return _serviceClient.GetTermsAndConditions();
        }

        public Task<PrivacyPolicyAgreementResponseDTO> GetPrivacyPolicy()
        {
            return _serviceClient.GetPrivacyPolicy();
        }

        public async Task<AboutApp> GetAboutAppInfo()
        {
            // The three awaits run one after another; if any of them throws, no AboutApp is built
            // and the exception reaches the caller.
            AppCustomizationSettingsDTO appSettings = await _appCustomizationService.GetAppCustomizationSettings(true);
            PrivacyPolicyAgreementResponseDTO privacyPolicy = await _serviceClient.GetPrivacyPolicy();
            TermsAndConditionResponseDTO terms = await _serviceClient.GetTermsAndConditions();
            return new AboutApp
            {
                AppTitle = appSettings.AppTitle,
                PrivacyPolicyAgreement = EncryptionService.DecryptData(privacyPolicy.PrivacyPolicyAgreement),
                TermsAndConditions = EncryptionService.DecryptData(terms.TermsAndCondition),
                Version = VersionTracking.CurrentVersion
            };
        }

        public string GetAppVersion()
        {
            return VersionTracking.CurrentVersion;
        }

        public string GetAppBuild()
        {
            return VersionTracking.CurrentBuild;
        }

        public string GetVersionAndBuild()
        {
            // Joins version and build with a dot; for example, version "2.3" and build "41" give
            // "2.3.41".
            return GetAppVersion() + "." + GetAppBuild();
        }
    }
}
