/*
 * Lets a user whose credentials matched several accounts pick one of them. Navigation parameters
 * from the login screen supply the account list, the remember-me choice and the username. Choosing
 * an account points the API base URL at that account's Url, initializes the user and config, and
 * resets navigation to the dashboard. Cancel goes back instead. IsBusy is set around each step and
 * disables both commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelviRo.Common.Services;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Extensions;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Views;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Auth.ViewModel
{
    public class SelectLoginViewModel : BindableBase, ISelectLoginViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly IAccountHelper _accountHelper;
        private readonly IConfigService _configService;
        private readonly INavigationService _navService;

        private bool _isBusy;
        private string _title;
        private bool _rememberMe;
        private UserDto _selectedItem;
        private IEnumerable<UserDto> _items;
        private string _username;

        public SelectLoginViewModel(IDialogService dialogService,
            IAccountHelper accountHelper,
            IConfigService configService,
            INavigationService navService)
        {
            _dialogService = dialogService;
            _accountHelper = accountHelper;
            _configService = configService;
            _navService = navService;
        }

        /// <summary>
        /// Commands are rebuilt on each read, so these notifications are how CancelCommand and
        /// SelectCommand refresh their enabled state.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (_isBusy == value) return;
                _isBusy = value;

                OnPropertyChanged(nameof(CancelCommand));
                OnPropertyChanged(nameof(SelectCommand));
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
        /// Also raises SelectCommand, because its canExecute depends on an item being selected.
        /// </summary>
        public UserDto SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value)) return;
                _selectedItem = value;

                OnPropertyChanged(nameof(SelectCommand));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set in OnNavigatedTo to an ObservableCollection copy of the list that was passed in.
        /// </summary>
        public IEnumerable<UserDto> Items
        {
            get => _items;
            set
            {
                if (Equals(_items, value)) return;
                _items = value;

                OnPropertyChanged();
            }
        }

        public Command CancelCommand =>
            new Command(
                execute: async () => await Cancel(),
                canExecute: () => !IsBusy);

        /// <summary>
        /// canExecute ignores its argument and checks SelectedItem, while execute uses the command
        /// parameter. The two match only when the view passes the selected item.
        /// </summary>
        public Command SelectCommand =>
            new Command<UserDto>(
                execute: async item => await Select(item), 
                canExecute: dto => SelectedItem != null && !IsBusy);

        /// <summary>
        /// Kept only so it can be written to AppCache.RememberedUsername when remember-me is on.
        /// </summary>
        private string Username
        {
            get => _username;
            set
            {
                if (string.Equals(_username, value, StringComparison.Ordinal)) return;
                _username = value;

                OnPropertyChanged();
            }
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // Without an items key nothing is loaded, and Items keeps its earlier value.
            if (parameters.ContainsKey("items"))
            {
                // Runs on a background task so OnNavigatedTo returns at once. IsBusy and Items are
                // set through the main thread.
                Task.Run(async () =>
                {
                    try
                    {
                        await MainThread.InvokeOnMainThreadAsync(() =>
                        {
                            IsBusy = true;
                        });

                        // A null list becomes empty, so the page shows no accounts instead of
                        // failing.
                        var items = parameters.GetValue<List<UserDto>>("items") ?? new List<UserDto>();
                        
                        RememberMe = parameters.GetValue<bool>("rememberMe");
                        Username = parameters.GetValue<string>("username");

                        await MainThread.InvokeOnMainThreadAsync(() => Items = new ObservableCollection<UserDto>(items));
                    }
                    catch (Exception e)
                    {
                        // Errors are only logged. The finally block still clears IsBusy, so the
                        // commands become enabled again.
                        Console.WriteLine(e.StackTrace);
                    }
                    finally
                    {
                        await MainThread.InvokeOnMainThreadAsync(() =>
                        {
                            IsBusy = false;
                        });
                    }
                });
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        private async Task<INavigationResult> Cancel()
        {
            try
            {
                await MainThread.InvokeOnMainThreadAsync(() => { IsBusy = true; });

                var navResult = await _navService.GoBackAsync();

                // On failure, the dialog shows the stack trace of the navigation exception. The
                // result is returned either way.
                if (!navResult.Success)
                    await _dialogService.ShowNotification(StringResources.ERROR, navResult.Exception.StackTrace, StringResources.DialogOKButton);

                return navResult;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                // An exception thrown while going back is wrapped in a failed result, and no
                // dialog is shown for it.
                return new NavigationResult {Success = false, Exception = ex};
            }
            finally
            {
                await MainThread.InvokeOnMainThreadAsync(() => { IsBusy = false; });
            }
        }

        private async Task<INavigationResult> Select(UserDto item)
        {
            try
            {
                await MainThread.InvokeOnMainThreadAsync(() => { IsBusy = true; });

                var navigationResult = await InitializeUser( item);

                // A failed navigation result is shown with its exception's stack trace. A thrown
                // exception goes to the catch block below instead.
                if (!navigationResult.Success)
                    await _dialogService.ShowNotification(StringResources.ERROR, navigationResult.Exception.StackTrace, StringResources.DialogOKButton);

                return navigationResult;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                // Any exception from initialization or navigation is shown to the user as invalid
                // credentials, whatever its cause.
                await _dialogService.ShowNotification(StringResources.LoginInvalidCredentialsTitle, StringResources.LoginInvalidCredentialsMessage, StringResources.DialogOKButton);

                return new NavigationResult {Success = false, Exception = ex};
            }
            finally
            {
                await MainThread.InvokeOnMainThreadAsync(() => { IsBusy = false; });
            }
        }

        private async Task<INavigationResult> InitializeUser(UserDto item)
        {
            // The base URL is switched to the chosen account's Url first, so user initialization,
            // config loading and navigation all run after the change.
            AppConfig.BaseApiUrl = item.Url;
            await _accountHelper.InitializeUser(item);

            AppCache.IsOnBoardingShown = true;
            // A false remember-me choice from the login screen clears any name remembered earlier.
            AppCache.RememberedUsername = RememberMe ? Username : null;

            await _configService.InitializeConfigDetails();

            // Uses the same root navigation to the dashboard tab as the single-account login. Its
            // result decides whether Select shows an error.
            return await _navService.NavAndAlertAsync($"/../{PageNameConstants.NAMEOF_TABBED_ITEMS_PAGE}?{KnownNavigationParameters.SelectedTab}={PageNameConstants.NAMEOF_DASHBOARD_PAGE}");
        }
    }
}
