/*
 * Handles closing the registration confirmation screen: it navigates to the auth page when
 * AppConfig marks the app as a franchise, and to the login page otherwise.
 */
using System;
using SelviRo.Config;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.Common.ViewModels.Registration
{
    public class RegistrationConfirmationViewModel : ViewModelBase
    {
        public RegistrationConfirmationViewModel(IConfigService configService) : base(configService)
        {

        }

        /// <summary>
        /// Each read of this property builds a new Command instance.
        /// </summary>
        public Command OnCloseTapped => new Command( async () => {
            if (AppConfig.IsFranchise)
            {
                await NavigationService.NavigateAsync(PageNameConstants.NAMEOF_AUTH_PAGE);
            }
            else
            {
                await NavigationService.NavigateAsync(PageNameConstants.NAMEOF_LOGIN_PAGE);
            }
        });
    }
}
