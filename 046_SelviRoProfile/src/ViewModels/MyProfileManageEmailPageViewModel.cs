/*
 * Shows and edits the profile's primary and secondary email addresses. SetPageValues loads the
 * EmailModel through IManageEmailService, keeps it in _email and copies its fields into the
 * bindable properties, then sets _initialized. The three commands each open a
 * ManageEmailDetailsPopup built from _email and the current communication flag. When a popup
 * reports a change, Popup_Dismissed logs in again with the primary address and the cached
 * password, then reloads the page. Once _initialized is set, a change notification for
 * IsSecondaryUsedForComm writes the new flag back through the service in a background task.
 */
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Common.Services.Login;
using SelviRo.Config.Services;
using SelviRo.Profile.Models;
using SelviRo.Profile.Services;
using SelviRo.Profile.Views;
using Prism.Navigation;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using System.ComponentModel;
using System.Threading.Tasks;
using SelviRo.Common.Models.Login;

namespace SelviRo.Profile.ViewModels
{
    public class MyProfileManageEmailPageViewModel : ViewModelBase
    {
        private readonly IApiService _apiService;
        private readonly IDialogService _dialogService;
        private readonly IManageEmailService _manageEmailService;
        private readonly ILoginService _loginService;

        /// <summary>
        /// Model from the most recent load; the popups and the re-login both read it, so it is null
        /// until SetPageValues has completed once.
        /// </summary>
        private EmailModel _email;
        /// <summary>
        /// Gates the write-back in OnPropertyChanged; it stays false until the first load has
        /// assigned every property.
        /// </summary>
        private bool _initialized;

        private int _propertyContactId;
        private string _primaryEmailAddress;
        private string _secondaryEmailAddress;
        private bool _isSecondaryUsedForComm;
        private bool _showAddLink;
        private bool _showSecondaryEmail;

        public MyProfileManageEmailPageViewModel(
            IManageEmailService manageEmailService,
            IConfigService configService,
            IApiService apiService,
            IDialogService dialogService,
            ILoginService loginService)
            : base(configService)
        {
            _manageEmailService = manageEmailService;
            _apiService = apiService;
            _dialogService = dialogService;
            _loginService = loginService;
        }

        private int PropertyContactId
        {
            get => _propertyContactId;
            set
            {
                if (_propertyContactId == value)
                {
                    return;
                }

                _propertyContactId = value;
                OnPropertyChanged(nameof(PropertyContactId));
            }
        }

        public string PrimaryEmailAddress
        {
            get => _primaryEmailAddress;
            set
            {
                if (string.Equals(_primaryEmailAddress, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _primaryEmailAddress = value;
                OnPropertyChanged(nameof(PrimaryEmailAddress));
            }
        }

        public string SecondaryEmailAddress
        {
            get => _secondaryEmailAddress;
            set
            {
                if (string.Equals(_secondaryEmailAddress, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _secondaryEmailAddress = value;
                OnPropertyChanged(nameof(SecondaryEmailAddress));
            }
        }

        public bool IsSecondaryUsedForComm
        {
            get => _isSecondaryUsedForComm;
            set
            {
                if (_isSecondaryUsedForComm == value)
                {
                    return;
                }

                _isSecondaryUsedForComm = value;
                // Notifying the three command properties makes bindings read them again. Each read
                // builds a new Command, and the handlers read IsSecondaryUsedForComm only when
                // they run.
                OnPropertyChanged(nameof(EditPrimaryCommand));
                OnPropertyChanged(nameof(EditSecondaryCommand));
                OnPropertyChanged(nameof(AddSecondaryCommand));
                OnPropertyChanged(nameof(IsSecondaryUsedForComm));
            }
        }

        public bool ShowAddLink
        {
            get => _showAddLink;
            set
            {
                if (_showAddLink == value)
                {
                    return;
                }

                _showAddLink = value;
                OnPropertyChanged(nameof(ShowAddLink));
            }
        }

        public bool ShowSecondaryEmail
        {
            get => _showSecondaryEmail;
            set
            {
                if (_showSecondaryEmail == value)
                {
                    return;
                }

                _showSecondaryEmail = value;
                OnPropertyChanged(nameof(ShowSecondaryEmail));
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (_initialized)
            {
                // The model is fetched again rather than taken from _email, only
                // UseForCommunication is changed, and the result is saved. The task is started
                // without being awaited, so this method returns before the update finishes.
                if (args.PropertyName == nameof(IsSecondaryUsedForComm))
                {
                    TaskWrapper.Run(async () =>
                    {
                        EmailModel email = await _manageEmailService.FindById();

                        email.UseForCommunication = IsSecondaryUsedForComm;

                        await _manageEmailService.Update(email);
                    });
                }
            }

            // The base notification is raised in every case, after any write-back has been
            // started.
            base.OnPropertyChanged(args);
        }

        // Lifecycle

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // Exceptions are caught here because an async void method cannot pass them back to
                // its caller.
                await SetPageValues();
            }
            catch (System.Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, nameof(OnNavigatedTo));
            }
        }

        // Actions

        public Command EditPrimaryCommand => new Command(EditPrimaryEmail);

        public Command EditSecondaryCommand => new Command(EditSecondaryEmail);

        public Command AddSecondaryCommand => new Command(AddSecondaryEmail);

        // Event Handlers

        private void EditPrimaryEmail()
        {
            // The three handlers differ only in the isPrimary and isAdd flags. Each new popup gets
            // its own Dismissed subscription to the same refresh handler.
            var popup = new ManageEmailDetailsPopup(_email, isPrimary: true, isAdd: false, IsSecondaryUsedForComm, _apiService, _dialogService);
            popup.Dismissed += Popup_Dismissed;

            Xamarin.Forms.Application.Current.MainPage.Navigation.ShowPopup(popup);
        }

        private void EditSecondaryEmail()
        {
            var popup = new ManageEmailDetailsPopup(_email, isPrimary: false, isAdd: false, IsSecondaryUsedForComm, _apiService, _dialogService);
            popup.Dismissed += Popup_Dismissed;

            Xamarin.Forms.Application.Current.MainPage.Navigation.ShowPopup(popup);
        }

        private void AddSecondaryEmail()
        {
            var popup = new ManageEmailDetailsPopup(_email, isPrimary: false, isAdd: true, IsSecondaryUsedForComm, _apiService, _dialogService);
            popup.Dismissed += Popup_Dismissed;

            Xamarin.Forms.Application.Current.MainPage.Navigation.ShowPopup(popup);
        }

        // Helpers

        /// <summary>
        /// Queries the API server for the profile's existing email addresses and
        /// sets the bindable properties on this class so they will refresh.
        /// </summary>
        private async Task SetPageValues()
        {
            _email = await _manageEmailService.FindById();

            PrimaryEmailAddress = _email.PrimaryEmail;
            SecondaryEmailAddress = _email.SecondaryEmail;
            IsSecondaryUsedForComm = _email.UseForCommunication;
            // The two flags are opposites. A secondary address that is null or empty sets
            // ShowAddLink true and ShowSecondaryEmail false, while any non-empty address sets the
            // reverse.
            ShowAddLink = string.IsNullOrEmpty(_email.SecondaryEmail);
            ShowSecondaryEmail = !string.IsNullOrEmpty(SecondaryEmailAddress);

            PropertyContactId = _email.PropertyContactId;

            // This is set last so the assignments above, including IsSecondaryUsedForComm, do not
            // trigger the write-back on the first load.
            _initialized = true;
        }

        /// <summary>
        /// Handler for a change in the email details data. The popup will return
        /// true if a value were changed. In that case the user is logged in again
        /// and the page data is refreshed.
        /// </summary>
        private async void Popup_Dismissed(object sender, Xamarin.CommunityToolkit.UI.Views.PopupDismissedEventArgs e)
        {
            // Result is turned into text and parsed, so a bool true or the string "True" counts as
            // a change. A null result, false, or any other text leaves the page unchanged.
            if (bool.TryParse(e.Result?.ToString(), out var wasChanged) && wasChanged)
            {
                try
                {
                    // The login uses the primary address from the model loaded before the popup
                    // opened and the password held in AppCache. It must complete before
                    // SetPageValues reloads the data.
                    await _loginService.Login(
                        new LoginCriteria
                        {
                            EmailAddress = _email.PrimaryEmail,
                            Password = AppCache.CurrentUserVerificationDTO.Password
                        });
                    await SetPageValues();
                }
                catch (System.Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, nameof(OnNavigatedTo));
                }
            }
        }
    }
}
