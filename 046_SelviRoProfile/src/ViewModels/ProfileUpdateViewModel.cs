/*
 * Backs a profile-update page whose only action, OnCloseTapped, navigates with the relative Prism
 * path "../../" to leave two pages.
 */
using System;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels
{
    public class ProfileUpdateViewModel : ViewModelBase
    {
         public ProfileUpdateViewModel(IConfigService configService) : base(configService)
        {

        }
        public Command OnCloseTapped => new Command(async () =>
        {
            await NavigationService.NavigateAsync("../../");
        });

    }
}
