/*
 * Shows the signed-in user's name, initials and address, lists the login's other accounts, and
 * switches to the one picked. Each navigation reloads the list without the current property. A tap
 * or a check marks one item selected through Select. SwitchAccount then sends that item to the
 * account service and, on success, goes to the dashboard tab. With no selection, a notification is
 * shown and no call is made.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Prism.Navigation;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using Xamarin.Forms;

namespace SelviRo.Common.ViewModels.Account
{
    /// <summary>
    /// The signed-in account and the login's other accounts: pick one and switch to it, or go on to
    /// add another account.
    /// </summary>
    public class SwitchAccountViewModel : ViewModelBase
    {
        private readonly IAccountService _accountService;
        private ObservableCollection<AdditionalProperty> _additionalProperties;

        public SwitchAccountViewModel(IAccountService accountService, IConfigService configService) : base(configService)
        {
            _accountService = accountService;
        }

        public ObservableCollection<AdditionalProperty> AdditionalProperties
        {
            get => _additionalProperties;
            private set => SetProperty(ref _additionalProperties, value);
        }

        /// <summary>
        /// Trim drops the space when a name part is missing, e.g. a first name "Ann" with a null
        /// last name gives "Ann".
        /// </summary>
        public string UserFullName => $"{AppCache.CurrentUser?.FirstName} {AppCache.CurrentUser?.LastName}".Trim();

        /// <summary>
        /// The first letter of each name; a missing name adds nothing, so "Ann" and "Lee" give "AL"
        /// and no user gives an empty string.
        /// </summary>
        public string UserInitials => $"{AppCache.CurrentUser?.FirstName?.FirstOrDefault()}{AppCache.CurrentUser?.LastName?.FirstOrDefault()}";

        public string UserAddress => AppCache.CurrentUser == null ? string.Empty
            : $"{AppCache.CurrentUser.PropertyStreetNumber} {AppCache.CurrentUser.PropertyAddress1}, {AppCache.CurrentUser.PropertyCity}, {AppCache.CurrentUser.PropertyState} {AppCache.CurrentUser.PropertyZip}";

        /// <summary>
        /// Tapping and checking both call Select, so the two gestures end in the same single
        /// selection.
        /// </summary>
        public Command OnAdditionalPropertyTapped => new Command<AdditionalProperty>(Select);

        public Command OnAdditionalPropertyChecked => new Command<AdditionalProperty>(Select);

        public Command OnSwitchAccountTapped => new Command(async () => await SwitchAccount());

        public Command OnAddAccountTapped => new Command(async () => await NavigationService.NavigateAsync(PageNameConstants.NAMEOF_ADD_ACCOUNT_PAGE));

        public Command OnMyProfileTapped => new Command(async () => await NavigationService.NavigateAsync(PageNameConstants.NAMEOF_MYPROFILE_PAGE));

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // This runs on every navigation, not only a new one, so the list is rebuilt and any
            // earlier selection is lost.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    var current = AppCache.CurrentUser?.UserDto?.PropertyID;
                    var accounts = await _accountService.GetAdditionalProperties();
                    // Leaves out the account already in use; with no current user, current is null
                    // and only accounts whose PropertyId is null are dropped.
                    AdditionalProperties = new ObservableCollection<AdditionalProperty>(
                        accounts.Where(account => account.PropertyId != current));
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(SwitchAccountViewModel), nameof(OnNavigatedTo)));
                }
                finally
                {
                    IsBusy = false;
                }
            });
            base.OnNavigatedTo(parameters);
        }

        /// <summary>
        /// Keeps at most one item selected: the one passed in becomes selected and every other item
        /// is cleared.
        /// </summary>
        private void Select(AdditionalProperty property)
        {
            if (property == null || AdditionalProperties == null)
            {
                return;
            }
            foreach (var item in AdditionalProperties)
            {
                // ReferenceEquals matches the exact object the view passed, not another item with
                // equal values.
                item.IsSelected = ReferenceEquals(item, property);
            }
        }

        private async Task SwitchAccount()
        {
            // Select allows at most one selected item, so the first match is the choice.
            var selected = AdditionalProperties?.FirstOrDefault(item => item.IsSelected);
            if (selected == null)
            {
                await DialogService.ShowNotification(StringResources.SwitchAccount, "Select an account to switch to.", StringResources.DialogOKButton);
                return;
            }
            try
            {
                IsBusy = true;
                // A false result shows the generic error dialog; an exception goes to the shared
                // handler. Either way, finally clears IsBusy.
                if (await _accountService.SwitchAccount(selected))
                {
                    // Navigates to the tabbed items page with the dashboard tab selected.
                    await NavigationService.NavigateAsync($"/../{PageNameConstants.NAMEOF_TABBED_ITEMS_PAGE}?selectedTab={PageNameConstants.NAMEOF_DASHBOARD_PAGE}");
                }
                else
                {
                    await DialogService.ShowSomethingWentWrong(StringResources.SwitchAccount);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(SwitchAccountViewModel), nameof(SwitchAccount)));
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
