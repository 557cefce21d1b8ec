/*
 * Loads the user's correspondence preferences when the page shows, keeps them in _preferences and
 * turns them into one sentence in PreferencesText. ChangeCommand opens a popup seeded with the
 * current preferences. When the popup is dismissed with a CommunicationPreferencesModel, that
 * choice receives the stored disclaimer and is saved, and the model the server returns replaces
 * the stored one. The title and the popup both depend on whether the property-contact module
 * widget is available.
 */
using System;
using Prism.Navigation;
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using SelviRo.Core.ViewModels;
using SelviRo.Profile.Services;
using SelviRo.Profile.Views;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels
{
    /// <summary>
    /// Shows how the user receives correspondence and opens CommunicationPreferencesPopUp to change
    /// it; a choice the popup returns is saved and shown.
    /// </summary>
    public class CommunicationPreferencesViewModel : ViewModelBase, ICommunicationPreferencesViewModel
    {
        private readonly ICommunicationPreferencesService _service;
        private CommunicationPreferencesModel _preferences;
        private string _preferencesText;

        public CommunicationPreferencesViewModel(ICommunicationPreferencesService service, IConfigService configService) : base(configService)
        {
            _service = service;
            // The title is chosen once, at construction, so a later change to the module flag does
            // not rename the page.
            Title = IsCAndCEnabled ? "Communication Preferences" : "Receive Correspondence";
        }

        private bool IsCAndCEnabled => ConfigService.ConfigDetails.PropertyContactModule.WidgetAvailable;

        public string PreferencesText
        {
            get => _preferencesText;
            private set
            {
                // Under ordinal comparison, setting the same sentence again raises no change
                // notice.
                if (string.Equals(_preferencesText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _preferencesText = value;
                OnPropertyChanged(nameof(PreferencesText));
            }
        }

        public Command ChangeCommand => new Command(() =>
        {
            // The popup receives the preferences last loaded or saved, together with the module
            // flag.
            var popup = new CommunicationPreferencesPopUp(DialogService, _preferences, IsCAndCEnabled);
            // Popup_Dismissed detaches this handler, so each popup holds the subscription only
            // until it closes.
            popup.Dismissed += Popup_Dismissed;
            Application.Current.MainPage.Navigation.ShowPopup(popup);
        });

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    Show(await _service.GetCommunicationPreferences());
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(CommunicationPreferencesViewModel), nameof(OnNavigatedTo)));
                }
                finally
                {
                    IsBusy = false;
                }
            });
            base.OnNavigatedTo(parameters);
        }

        /// <summary>
        /// The popup returns the new choice, or null when it was cancelled.
        /// </summary>
        private async void Popup_Dismissed(object sender, PopupDismissedEventArgs e)
        {
            ((Popup)sender).Dismissed -= Popup_Dismissed;
            // Any other result, including null from a cancel, returns here without saving and
            // without setting IsBusy.
            if (!(e.Result is CommunicationPreferencesModel choice))
            {
                return;
            }
            try
            {
                IsBusy = true;
                // The choice takes the disclaimer from the last loaded model before it is saved.
                // If nothing has loaded yet, the disclaimer is null.
                choice.Disclaimer = _preferences?.Disclaimer;
                // Show stores the returned model, so the next popup opens with the server's
                // values. The confirmation appears only after the save and Show both succeed.
                Show(await _service.SaveCommunicationPreferences(choice));
                await DialogService.ShowNotification(StringResources.InformationSaved, StringResources.DialogOKButton);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(CommunicationPreferencesViewModel), nameof(Popup_Dismissed)));
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void Show(CommunicationPreferencesModel preferences)
        {
            _preferences = preferences;
            // Example: ByEmail true with ByMail false gives the email sentence, and both false
            // gives the do-not-receive sentence. A null model throws here, and the callers' catch
            // blocks pass that to the exception handler.
            if (preferences.ByEmail && preferences.ByMail)
            {
                PreferencesText = "You receive correspondence by email and by mail.";
            }
            else if (preferences.ByEmail)
            {
                PreferencesText = "You receive correspondence by email.";
            }
            else if (preferences.ByMail)
            {
                PreferencesText = "You receive correspondence by mail.";
            }
            else
            {
                PreferencesText = "You do not receive correspondence by email or by mail.";
            }
        }
    }
}
