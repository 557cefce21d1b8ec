/*
 * View model for an about screen that loads app details from the about service when the page is
 * navigated to, and exposes button labels, a version line and two tap commands. The loaded
 * AboutApp is the state these members share: loading sets it, and the page title is built from it.
 * The load sets IsBusy while it runs, and any exception goes to the exception handling service.
 * The two commands open the privacy policy and terms URIs from AboutApp in the system browser.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Prism.AppModel;
using Prism.Commands;
using Prism.Navigation;
using SelviRo.Core.Extensions;
using SelviRo.Common.Services.About;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Localization;
using SelviRo.Core.ViewModels;
using SelviRo.Common.Models.About;

namespace SelviRo.Common.ViewModels.About
{
    public class AboutAppViewModel : ViewModelBase, IAboutAppViewModel
    {
        readonly IAboutAppService _aboutAppService;

        public AboutAppViewModel(
            IAboutAppService aboutAppService,
            IConfigService configService) : base(configService)
        {
            _aboutAppService = aboutAppService;
        }


        AboutApp _aboutApp;
        AboutApp AboutApp
        {
            get => _aboutApp;
            set
            {
                // When the new value equals the current one, no change notifications are raised.
                if (Equals(_aboutApp, value))
                {
                    return;
                }

                _aboutApp = value;

                // Both command properties create a new Command on each read, so raising them makes
                // bindings fetch fresh instances once details arrive.
                RaisePropertyChanged(() => OnPrivacyPolicyTapped);
                RaisePropertyChanged(() => OnTermsAndConditionsTapped);
                RaisePropertyChanged(() => AboutApp);
            }
        }

        public string PrivacyPolicyButtonText => StringResources.AboutAppPagePrivacyPolicy;

        public string TermsAndConditionsButtonText => StringResources.AboutAppPageTermsandConditions;

        /// <summary>
        /// Re-evaluated on every read, so GetAppVersion is called each time a binding reads this
        /// property.
        /// </summary>
        public string VersionAndBuild => StringResources.AboutAppPageAppVersion + ": " + _aboutAppService.GetAppVersion();

        public Xamarin.Forms.Command OnPrivacyPolicyTapped => new Xamarin.Forms.Command(PrivacyPolicy);

        public Xamarin.Forms.Command OnTermsAndConditionsTapped => new Xamarin.Forms.Command(TermsConditions);

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            TaskWrapper.Run(async () =>
            {
                try
                {
                    IsBusy = true;

                    AboutApp = await _aboutAppService.GetAboutAppInfo();

                    if (AboutApp != null)
                    {
                        // If AppTitle is null, the localized about label appears twice, once as
                        // prefix and once as the fallback title.
                        this.Title = $"{StringResources.App_About} {AboutApp.AppTitle ?? StringResources.App_About}";
                    }
                }
                catch (Exception ex)
                {
                    this.ExceptionHandlingSvc.HandleException(ex, nameof(AboutAppViewModel) + "." + nameof(OnNavigatedTo), true, null, null, true);
                }
                finally
                {
                    // Runs on success and on a handled exception, so the busy state is always
                    // cleared.
                    IsBusy = false;
                }
            });

            base.OnNavigatedTo(parameters);
        }

        void PrivacyPolicy()
        {
            // Does nothing until OnNavigatedTo has loaded the details;
            // new Uri throws if the string is null or not an absolute URI.
            if (AboutApp == null)
            {
                return;
            }

            Browser.OpenAsync(new Uri(AboutApp.PrivacyPolicyAgreement), Xamarin.Essentials.BrowserLaunchMode.SystemPreferred);
        }

        void TermsConditions()
        {
            // Same guard as PrivacyPolicy: a tap before loading does nothing.
            if (AboutApp == null)
            {
                return;
            }

            Browser.OpenAsync(new Uri(AboutApp.TermsAndConditions), Xamarin.Essentials.BrowserLaunchMode.SystemPreferred);
        }
    }
}
