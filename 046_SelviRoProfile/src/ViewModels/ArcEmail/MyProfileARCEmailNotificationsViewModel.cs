/*
 * Loads the two ARC e-mail flags each time the page is shown and saves them from the save command.
 * The server sends and receives each flag as an integer, which maps to a switch: 1 reads as on and
 * any other value as off, while on is sent as 1 and off as 0. A true save result confirms and goes
 * back; false shows a not-saved alert and keeps the page open.
 */
using System;
using Prism.Navigation;
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using SelviRo.Core.ViewModels;
using SelviRo.Profile.Models.ArcEmail;
using SelviRo.Profile.Services;
using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels.ArcEmail
{
    /// <summary>
    /// The ARC e-mail choices of the signed-in property: discussion e-mails and notices of new
    /// items for review, kept by the server as 0/1.
    /// </summary>
    public class MyProfileARCEmailNotificationsViewModel : ViewModelBase
    {
        private readonly IProfileService _profileService;
        private bool _arcEmail;
        private bool _arcNotice;

        public MyProfileARCEmailNotificationsViewModel(IProfileService profileService, IConfigService configService) : base(configService)
        {
            _profileService = profileService;
        }

        public bool ARCEmail
        {
            get => _arcEmail;
            set
            {
                if (_arcEmail == value)
                {
                    return;
                }
                _arcEmail = value;
                OnPropertyChanged(nameof(ARCEmail));
            }
        }

        public bool ARCNotice
        {
            get => _arcNotice;
            set
            {
                if (_arcNotice == value)
                {
                    return;
                }
                _arcNotice = value;
                OnPropertyChanged(nameof(ARCNotice));
            }
        }

        public Command SaveTapped => new Command(async () =>
        {
            try
            {
                IsBusy = true;
                // Both flags are always sent together, so the request carries the state of both
                // switches, not only the one the user changed.
                var saved = await _profileService.PostARCEmailNotification(new ARCEmailNotificationRequestModel
                {
                    ReceiveARCDiscussionEmail = ARCEmail ? 1 : 0,
                    ReceiveARCNotifcationForNewItem = ARCNotice ? 1 : 0
                });
                if (saved)
                {
                    await DialogService.ShowNotification(StringResources.InformationSaved, StringResources.DialogOKButton);
                    // Going back runs only after the awaited confirmation call has returned.
                    await NavigationService.GoBackAsync();
                }
                else
                {
                    await DialogService.ShowNotification(StringResources.Alert, StringResources.ChangesNotSaved, StringResources.DialogOKButton);
                }
            }
            catch (Exception ex)
            {
                // An exception, such as a failed request, goes to the shared handler. The page
                // stays open with the switches unchanged.
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MyProfileARCEmailNotificationsViewModel), nameof(SaveTapped)));
            }
            finally
            {
                IsBusy = false;
            }
        });

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // The load runs on every navigation to the page, including a return from another page,
            // so the server's values replace any switch changes that were not saved.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    var details = await _profileService.GetARCEmailNotificationdetailsService();
                    // Because each flag is compared with 1, any other number, such as 0 or 2,
                    // shows as off.
                    ARCEmail = details.ReceiveARCDiscussionEmail == 1;
                    ARCNotice = details.ReceiveARCNotifcationForNewItem == 1;
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MyProfileARCEmailNotificationsViewModel), nameof(OnNavigatedTo)));
                }
                finally
                {
                    IsBusy = false;
                }
            });
            base.OnNavigatedTo(parameters);
        }
    }
}
