/*
 * Drives the sign-in screen. The username and password fields gate a login command, which asks
 * IAuthService for the accounts matching the credentials and then branches on how many come back.
 * No match shows an error. One match initializes that account, loads config and opens the
 * dashboard tab. Several matches hand the list to the account-selection page. IsBusy covers each
 * operation and disables the commands, and the remember-me state is restored from AppCache when
 * the view model is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FFImageLoading.Forms;
using SelviRo.Auth.Services;
using SelviRo.Common.Models.Login;
using SelviRo.Common.Services;
using SelviRo.Common.Services.Login;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Extensions;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Auth.ViewModel
{
    public class AuthViewModel : BindableBase, IAuthViewModel
    {
        private readonly IAuthService _franchiseService;
        private readonly IAccountHelper _accountHelper;
        private readonly ILoginService _loginService;
        private readonly IConfigService _configService;
        private readonly INavigationService _navigationService;
        private readonly IDialogService _dialogService;

        private string _password;
        private string _username;
        private bool _isBusy;
        private IEnumerable<UserDto> _users;
        private string _title;
        private bool _rememberMe;

        public AuthViewModel(IAuthService franchiseService,
            IAccountHelper accountHelper,
            ILoginService loginService,
            IConfigService configService,
            INavigationService navigationService,
            IDialogService dialogService)
        {
            _franchiseService = franchiseService;
            _accountHelper = accountHelper;
            _loginService = loginService;
            _configService = configService;
            _navigationService = navigationService;
            _dialogService = dialogService;

            Initialize();
        }

        /// <summary>
        /// Each command property builds a new Command on every read. Raising change notifications
        /// for LoginCommand and ResetPasswordCommand makes bound controls fetch a fresh command,
        /// and its canExecute sees the new busy state.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (_isBusy == value) return;
                _isBusy = value;
                OnPropertyChanged(nameof(LoginCommand));
                OnPropertyChanged(nameof(ResetPasswordCommand));
                OnPropertyChanged();
            }
        }

        public IEnumerable<UserDto> Users
        {
            get => _users;
            set
            {
                if (Equals(_users, value)) return;
                _users = value;

                OnPropertyChanged();
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal)) return;
                _title = value;

                OnPropertyChanged();
            }
        }

        public string Username
        {
            get => _username;
            set
            {
                if (string.Equals(_username, value, StringComparison.Ordinal)) return;
                // ChangeCanExecute acts on a freshly built Command, so the LoginCommand
                // notification below is what lets the bound button pick up the new canExecute
                // result.
                if (SetProperty(ref _username, value)) LoginCommand.ChangeCanExecute();
                
                OnPropertyChanged(nameof(LoginCommand));
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                if (string.Equals(_password, value, StringComparison.Ordinal)) return;
                // Password follows the same pattern as Username: while either field is empty, the
                // login command stays disabled.
                if (SetProperty(ref _password, value)) LoginCommand.ChangeCanExecute();
                
                OnPropertyChanged(nameof(LoginCommand));
            }
        }

        public bool RememberMe
        {
            get => _rememberMe;
            set
            {
                if (_rememberMe == value) return;
                _rememberMe = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// For example, Username "a" with an empty Password gives false, and so does any input
        /// while IsBusy is true.
        /// </summary>
        public Command LoginCommand =>
            new Command(
                execute: async () => await Login(),
                canExecute: () => (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password) && !IsBusy));

        public Command ResetPasswordCommand =>
            new Command(execute: async () => await ResetPassword(), 
                canExecute: () => !IsBusy);

        /// <summary>
        /// Has no canExecute, so it stays enabled while an operation is busy.
        /// </summary>
        public Command RememberMeCommand =>
            new Command(execute: async () => { await Remember(); });

        private void Initialize()
        {
            // Queued onto the main thread because the setters raise notifications to bound views,
            // so it runs after the constructor has returned.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                RememberMe = !string.IsNullOrWhiteSpace(AppCache.RememberedUsername);
                
                if (RememberMe)
                    Username = AppCache.RememberedUsername?.ToLower();
            });
        }

        /// <summary>
        /// Returns true when at least one account matched. Failures are logged, shown and reported
        /// as false, and the busy flag is always cleared.
        /// </summary>
        private async Task<bool> Login()
        {
            try
            {
                // Set through the main thread so the busy state and the refreshed commands reach
                // the view before the API call is awaited.
                await MainThread.InvokeOnMainThreadAsync(() => IsBusy = true);
                // This is call to the API
                var logins = (await _franchiseService.FetchLogins(new LoginCriteriaDto {EmailAddress = Username, Password = Password}))?.ToList();

                // The count is an int?. When the service returns null, it stays null and none of
                // the branches below match, because comparing null with 0, 1 or "greater than 1"
                // is false. The method then returns false.
                var numberOfLogins = logins?.Count;

                // An empty list returns here, before anything is written to AppCache.
                if (numberOfLogins == 0)
                {
                    await _dialogService.ShowNotification(StringResources.ERROR, StringResources.LoginInvalidCredentialsTitle);
                    return false;
                }

                // Set before branching, so they are recorded for both the single and the
                // multiple-account path: the menu's Switch Account lists this user's logins.
                AppCache.IsOnBoardingShown = true;
                AppCache.JALVEVOLogins = logins;

                if (numberOfLogins == 1)
                {
                    var login = logins.FirstOrDefault();

                    // With a count of 1, FirstOrDefault gives the only element, but that element
                    // can itself be null. A null element ends the login with false and no
                    // navigation.
                    if (login == null) return false;

                    await _accountHelper.InitializeUser(login);

                    // Discards a stored biometric token whose email matches the typed username,
                    // compared case-insensitively.
                    if (AppCache.BiometricToken != null && !string.IsNullOrWhiteSpace(AppCache.BiometricToken.EmailAddress) &&
                        AppCache.BiometricToken.EmailAddress.Equals(Username, StringComparison.OrdinalIgnoreCase)) AppCache.BiometricToken = null;

                    // Stores the username exactly as typed only when remember-me is on. Otherwise
                    // it clears any name remembered earlier.
                    AppCache.RememberedUsername = RememberMe ? Username : null;

                    // Config is loaded after the user is initialized and before navigation, so the
                    // dashboard opens with both in place.
                    await _configService.InitializeConfigDetails();

                    // The URI starts with "/", which makes Prism reset the navigation stack.
                    // SelectedTab opens the tabbed page on its dashboard tab.
                    await _navigationService.NavAndAlertAsync(
                        $"/../{PageNameConstants.NAMEOF_TABBED_ITEMS_PAGE}?{KnownNavigationParameters.SelectedTab}={PageNameConstants.NAMEOF_DASHBOARD_PAGE}");
                }

                // This is not an else: after the one-account branch the count is 1, so this block
                // is skipped.
                if (numberOfLogins > 1)
                {
                    // Only this path writes IsRememberMe. The username is passed on so the
                    // selection page can store it once an account is picked.
                    AppCache.IsRememberMe = RememberMe;

                    // The keys items, rememberMe and username are the ones
                    // SelectLoginViewModel.OnNavigatedTo reads. items is the List built above,
                    // which matches the List<UserDto> that method asks for.
                    await _navigationService.NavAndAlertAsync(
                        nameof(ViewConstants.SelectLoginPage),
                        new NavigationParameters
                        {
                            {"items", logins},
                            {"rememberMe", RememberMe},
                            {"username", Username}
                        });
                }

                return numberOfLogins > 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                // The exception's own message is what the user sees in the dialog.
                await _dialogService.ShowNotification(StringResources.ERROR, ex.Message, StringResources.DialogOKButton);
                return false;
            }
            finally
            {
                await MainThread.InvokeOnMainThreadAsync(() => IsBusy = false);
            }
        }

        /// <summary>
        /// Only shows a fixed forgot-password notice; it sends no request.
        /// </summary>
        private async Task ResetPassword()
        {
            await _dialogService.ShowNotification(
                StringResources.AUTH_PAGE_FRANCHISE_FORGOT_PASSWORD_TITLE,
                StringResources.AUTH_PAGE_FRANCHISE_FORGOT_PASSWORD_MESSAGE,
                StringResources.DialogOKButton);
        }

        private async Task Remember()
        {
            // Toggles the flag on the main thread. The choice reaches AppCache only when a later
            // login succeeds.
            await MainThread.InvokeOnMainThreadAsync(() => RememberMe = !RememberMe);
        }
    }
}
