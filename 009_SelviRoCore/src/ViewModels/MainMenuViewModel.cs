/*
 * Drives the menu tab: it loads the user's name, address and payment availability, adds custom
 * content entries to the menu's AdditionalItems group, and routes each tapped menu item to the
 * right tab and page. A tap goes from the NavigateToSelectedPage command to the private
 * NavigateToPage overload. That overload handles logout with a confirmation, switches to a whole
 * tab, runs the item's own Navigate action, or hands a path to the parent view model of the item's
 * tab. Tab parents find each other through the app container, which is why the constructor
 * registers this instance. MenuItemsList is filled from AppCache.MenuItems on New navigation, and
 * logout sets both to null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Prism.Navigation;
using SelviRo.Config.Services;
using SelviRo.Core.Extensions;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using Unity;
using Unity.Lifetime;

#pragma warning disable 1591

namespace SelviRo.Core.ViewModels
{
    public class MainMenuViewModel : BaseTabbedItemViewModel, ITabParentViewModel<TabParentTypes.Menu>
    {
        /// <summary>
        /// A navigation path equal to this value is never opened in the browser, and a custom
        /// content link containing it (compared in lower case) is navigated to in the app instead.
        /// </summary>
        public static readonly string CustomContentApi = "customcontentservice/content";
        private readonly ICustomContentService _customContentService;
        private readonly IUserDataService _userDataService;
        private List<WSCCTDocumentsMobileAppListModel> customContentList;
        private string logo;
        private string name;
        private string location;
        private bool isPaymentModuleAvailable;
        /// <summary>
        /// Null until OnNavigatedTo copies AppCache.MenuItems into it; logout sets it back to null.
        /// </summary>
        private ObservableCollection<GroupedMenuItem> menuItemsList;

        public MainMenuViewModel(
            IUserDataService userDataService,
            ICustomContentService customContentService,
            IConfigService configService) : base(configService)
        {
            _userDataService = userDataService;
            _customContentService = customContentService;

            // Other tab parents resolve this interface from the container, the same way this class
            // resolves theirs further down, so this registration must happen before they route a
            // page to the Menu tab.
            AppCache.AppContainer.RegisterInstance<ITabParentViewModel<TabParentTypes.Menu>>(this, new ContainerControlledLifetimeManager());
            Logo = "PlatinumLogo.png";
        }


        /// <summary>
        /// Navigate to the desired page.
        /// </summary>
        /// <param name="path">
        /// This will (probably) be the Name of a page
        /// e.g. ("^/Notification", "/Notification", "Notification", "MeetingsPage", "^MeetingsPage"
        /// don't forget the forward slashes "/" where necessary.
        /// </param>
        /// <param name="parameters">Additional key/value's to pass to the next page.</param>
        /// <returns></returns>
        /// <see href="https://github.com/PrismLibrary/Prism/blob/master/Source/Unity/Prism.Unity/Ioc/UnityContainerProvider.cs"/>
        /// <see href="https://github.com/PrismLibrary/Prism/blob/master/Source/Unity/Prism.Unity/Ioc/UnityContainerRegistry.cs"/>
        public async Task NavigateToPage(string path, INavigationParameters parameters = null)
        {
            try
            {
                // A null or empty path is ignored without an error.
                if (string.IsNullOrEmpty(path))
                    return;

                // Null parameters are replaced with an empty NavigationParameters, so the target
                // page always receives a collection.
                await NavigationService.NavigateAsync(path, parameters ?? new NavigationParameters(), false);
            }
            catch (Exception ex)
            {
                // Failures are passed to the exception handler and not rethrown, so callers
                // awaiting this method never see a faulted task.
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MainMenuViewModel), nameof(NavigateToPage)), true);
            }
        }

        /// <summary>
        /// Selected page to navigate to.
        /// </summary>
        private async Task NavigateToPage(MoreMenuItem selectedPage)
        {
            if (selectedPage is null)
                return;

            // The logout item is recognised only by its title matching the localized resource with
            // an ordinal comparison, so a change to either string stops it being recognised.
            if (selectedPage.Title.Equals(StringResources.MenuItemLogout))
            {
                var confirmLogout = await DialogService.ShowMessage(StringResources.ConfirmLogout, StringResources.OnLogoutApp, StringResources.DialogYes, StringResources.DialogNo);
                if (confirmLogout)
                {
                    // Both the cache and the bound list are cleared, so the next session does not
                    // reuse this user's menu groups.
                    AppCache.MenuItems = null; //reset it
                    MenuItemsList = null;
                    // Franchise builds return to the auth page, other builds to the login page,
                    // and both pass LoggedOutFromApp set to true.
                    if (AppConfig.IsFranchise)
                    {
                        await NavigationService.NavigateAsync($"/../{PageNameConstants.NAMEOF_AUTH_PAGE}",
                            new NavigationParameters { { "LoggedOutFromApp", true } });
                    }
                    else
                    {
                        await NavigationService.NavigateAsync($"/../{PageNameConstants.NAMEOF_LOGIN_PAGE}",
                            new NavigationParameters { { "LoggedOutFromApp", true } });
                    }
                }
                // The logout item's path names no page; it is not navigated to.
                return;
            }
            // An item that stands for a whole tab only switches to that tab and pushes no page.
            if (selectedPage.IsParentTab)
            {
                GoToTabPage(selectedPage.ParentTab);
                return;
            }

            try
            {
                // Custom content items built by GetCustomContentGroupedMenuItems carry their own
                // action and skip the tab switch below. The action is async void, so Invoke
                // returns before its work ends.
                if(selectedPage.Navigate != null)
                {
                    selectedPage.Navigate.Invoke(selectedPage);
                }
                else
                {
                    // Routing depends on the item's tab; a tab with no case here makes the tap do
                    // nothing.
                    switch (selectedPage.ParentTab)
                    {
                        case TabIdentifiers.CustomContent:
                            // Only an absolute, well-formed URL opens in the system browser. A
                            // relative path such as CustomContentDetailsPage, or the bare API
                            // path, is navigated to inside the app after switching to the tab.
                            if (Uri.IsWellFormedUriString(selectedPage.NavigationPath, UriKind.Absolute)
                                && !selectedPage.NavigationPath.ToLower().Equals(CustomContentApi))
                            {
                                await Browser.OpenAsync(selectedPage.NavigationPath, BrowserLaunchMode.SystemPreferred);
                            }
                            else
                            {
                                GoToTabPage(selectedPage.ParentTab);

                                // Parameters are replaced with a new collection whenever
                                // IsIt.NullOrEmpty reports them as null or empty.
                                await NavigationService.NavigateAsync(
                                    selectedPage.NavigationPath,
                                    !IsIt.NullOrEmpty(selectedPage.NavigationParameters) ? selectedPage.NavigationParameters : new NavigationParameters());
                            }
                            break;
                        // The page is pushed through the target tab's own parent view model, so it
                        // lands on that tab's stack. If that tab has not registered itself,
                        // Resolve throws and the catch below reports it.
                        case TabIdentifiers.Dashboard:
                            GoToTabPage(selectedPage.ParentTab);
                            await AppCache.AppContainer.Resolve<ITabParentViewModel<TabParentTypes.Dashboard>>().NavigateToPage(
                                selectedPage.NavigationPath,
                                !IsIt.NullOrEmpty(selectedPage.NavigationParameters) ? selectedPage.NavigationParameters : new NavigationParameters());
                            break;
                        case TabIdentifiers.Payments:
                            GoToTabPage(selectedPage.ParentTab);
                            await AppCache.AppContainer.Resolve<ITabParentViewModel<TabParentTypes.Payments>>().NavigateToPage(
                                selectedPage.NavigationPath,
                                !IsIt.NullOrEmpty(selectedPage.NavigationParameters) ? selectedPage.NavigationParameters : new NavigationParameters());
                            break;
                        case TabIdentifiers.Calendar:
                            GoToTabPage(selectedPage.ParentTab);
                            await AppCache.AppContainer.Resolve<ITabParentViewModel<TabParentTypes.Calendar>>().NavigateToPage(
                                selectedPage.NavigationPath,
                                !IsIt.NullOrEmpty(selectedPage.NavigationParameters) ? selectedPage.NavigationParameters : new NavigationParameters());
                            break;
                        case TabIdentifiers.Documents:
                            GoToTabPage(selectedPage.ParentTab);
                            await AppCache.AppContainer.Resolve<ITabParentViewModel<TabParentTypes.Documents>>().NavigateToPage(
                                selectedPage.NavigationPath,
                                !IsIt.NullOrEmpty(selectedPage.NavigationParameters) ? selectedPage.NavigationParameters : new NavigationParameters());
                            break;
                        // Items of the menu's own tab open inside it.
                        case TabIdentifiers.Menu:
                        case TabIdentifiers.More:
                        case TabIdentifiers.FAQ:
                        case TabIdentifiers.WorkOrder:
                        case TabIdentifiers.HOAstPage:
                        case TabIdentifiers.AIBotMenu:
                            // These items navigate on this tab's service and pass
                            // NavigationParameters as they are, without the empty-collection
                            // fallback used above.
                            await NavigationService.NavigateAsync(selectedPage.NavigationPath, selectedPage.NavigationParameters);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MainMenuViewModel), nameof(NavigateToPage)), true);
            }
        }
        
        /// <summary>
        /// Build the method that will be called upon selecting the Custom Content menu item
        /// in order to navigate to the CustomContentDetailsPage.
        /// </summary>
        /// <returns></returns>
        private Action<MoreMenuItem> GetNavigateAction()
        {
            // The action is async void; its exceptions would not reach the try/catch in the calling
            // method, so it handles them itself.
            return new Action<MoreMenuItem>(
                async item =>
                {
                    try
                    {
                    // Items whose Data is not a custom content model do nothing when tapped.
                    var content = item.Data as WSCCTDocumentsMobileAppListModel;
                    if (content != null)
                    {
                        //get the custom content and either;
                        // - send the content in the navigate 
                        // - open the Url in a browser
                        var user = _userDataService.GetUserVerificationDTO();
                        // The document is fetched again by its id string for the user's
                        // association, converted to int, so links and content are current at the
                        // moment of the tap.
                        var ccResp = await _customContentService.GetCustomContentByDocumentIdString(0, content.DocumentIDString, Convert.ToInt32(user.AssociationID));
                        // An empty response leaves the item doing nothing.
                        if (!IsIt.NullOrEmpty(ccResp.WSCCTDocumentsMobileAppCustomContentList))
                        {
                            // The first returned entry's links and published content overwrite the
                            // fields on the item's Data object.
                            var model = ccResp.WSCCTDocumentsMobileAppCustomContentList.FirstOrDefault();
                            if (model != null)
                            {
                                content.ExternalLink = model.ExternalLink;
                                content.ExternalContentLink = model.ExternalContentLink;
                                content.PublishedContent = model.PublishedContent;
                            }

                            // ExternalLink is preferred; ExternalContentLink is used only when
                            // ExternalLink is empty.
                            string url = IsIt.NullOrEmpty(content.ExternalLink) ? content.ExternalContentLink : content.ExternalLink;
                            // Published content, a missing link or a link into the custom content
                            // API all navigate in the app; the browser is used only for some other
                            // external link.
                            if (!IsIt.NullOrEmpty(content.PublishedContent) || IsIt.NullOrEmpty(url) || 
                                url.ToLower().Contains(CustomContentApi.ToLower()))
                            {
                                GoToTabPage(item.ParentTab);
                                await NavigationService.NavigateAsync(
                                    item.NavigationPath,
                                    !IsIt.NullOrEmpty(item.NavigationParameters) ? item.NavigationParameters : new NavigationParameters());
                            }
                            else
                            {
                                if (!url.StartsWith("http"))
                                {
                                    url = $@"https://{url}";
                                }

                                // A link that is still not a well-formed absolute URI is dropped
                                // without any message.
                                if (Uri.IsWellFormedUriString(url, UriKind.Absolute))
                                {
                                    await Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
                                }
                            }
                        }
                    }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MainMenuViewModel), nameof(GetNavigateAction)), true);
                    }
                });
        }

        protected override void RaiseIsActiveChanged()
        {
            // Only a change to active is passed to the base class, so deactivation raises nothing
            // from here.
            if (this.IsActive)
                base.RaiseIsActiveChanged(); //call the base method to update TabPageMenu.IsScanActive
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            //done this way (rather than, say, OnNavigatedFrom())
            //- to catch this case: new association is selected, menu items are loaded for the new association, then
            //  user navigates to some other page, like Documents; previous method leaves you in Documents
            if (IsIt.NullOrEmpty(MenuItemsList) && parameters != null && parameters.ContainsKey("__NavigationMode"))
            {
                // Back navigation is excluded; only New navigation loads.
                if (parameters["__NavigationMode"] is NavigationMode mode 
                    && mode == NavigationMode.New )
                {
                    MenuItemsList = AppCache.MenuItems; //this could be null, which is what we want in order to force them to reload
                    // The loading is queued on the main thread and not awaited, so
                    // base.OnNavigatedTo below runs before any data arrives.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            IsBusy = true;

                            var myProfile = await ConfigService.GetMyProfile();
                            IsPaymentModuleAvailable = await ConfigService.IsPaymentModuleAvailable();
                            
                            Name = $"{myProfile.FirstName} {myProfile.LastName}";
                            Location = $"{myProfile.StreetNumber} {myProfile.StreetAddress}";

                            // The payment flag is also written into the shared config, so other
                            // widgets read the same value.
                            ConfigService.ConfigDetails.PaymentModAvailable.WidgetAvailable = IsPaymentModuleAvailable;

                            // Custom content is added only to the AdditionalItems group. When that
                            // group is missing, the return below exits the whole queued action
                            // after finally, which also skips the removal of empty groups.
                            var menuItem = MenuItemsList.FirstOrDefault(item => item.SectionId == MenuSection.AdditionalItems);
                            if (menuItem == null)
                            {
                                await Console.Error.WriteLineAsync("No AdditionalItems MenuItem found.");
                                return;
                            }

                            //got the MenuItem - now add the custom content items to it...
                            //1. retrieve custom content from the service
                            var contentResponse = await _customContentService.GetAllCustomContentString();
                            //2. sort them by their *order*
                            var orderedContentList = contentResponse.WSCCTDocumentsMobileAppCustomContentList
                                .OrderBy(o => o.OrderID).ToList();

                            //3. format custom content items as IMenuItems and return that list
                            GetCustomContentGroupedMenuItems(orderedContentList).ForEach(item => menuItem.Add(item));
                        }
                        catch (Exception ex)
                        {
                            // After a failure is reported, execution still reaches the removal of
                            // empty groups below.
                            ExceptionHandlingSvc.HandleException(ex, nameof(OnNavigatedTo));
                        }
                        finally
                        {
                            IsBusy = false;
                        }

                        // Guards the cleanup when no menu items were cached.
                        if (MenuItemsList == null)
                            return;

                        //remove the "Custom Content" item, if there are no items
                        var itemsToRemove = new List<GroupedMenuItem>();
                        // Empty groups are gathered first and removed afterwards, because removing
                        // items from an ObservableCollection while a foreach walks it throws
                        // InvalidOperationException.
                        foreach(var m in MenuItemsList)
                        {
                            if(m.Count < 1)
                            {
                                itemsToRemove.Add(m);
                            }
                        }
                        if(itemsToRemove.Count > 0)
                        {
                            foreach(var i in itemsToRemove)
                            {
                                MenuItemsList.Remove(i);
                            }
                        }
                    });
                }
            }

            //call the container view model (BaseTabbedItemViewModel) last to help the tab bar update before all this Home data loads?
            //  I could not - didn't meaningfully address the problem
            base.OnNavigatedTo(parameters);
        }

        /// <summary>
        /// This is a *most* freeform section builder.
        /// Currently - it requires little more than a Title, icon and section Id.
        /// </summary>
        /// <param name="customContentList"></param>
        /// <returns></returns>
        private List<MoreMenuItem> GetCustomContentGroupedMenuItems(List<WSCCTDocumentsMobileAppListModel> customContentList)
        {
            // Null or empty input gives an empty list, so the caller's ForEach adds nothing.
            var menuItems = new List<MoreMenuItem>();
            if (IsIt.NullOrEmpty(customContentList))
            {
                return menuItems;
            }

            // OrderID is nullable, so entries without it sort first and their menu items get order
            // 0 from GetValueOrDefault.
            foreach (var menuItem in customContentList.OrderBy(model => model.OrderID))
            {
                // Entries that IsIt.NullOrEmpty reports as empty are skipped.
                if (!IsIt.NullOrEmpty(menuItem))
                {
                    // Each item is tied to the CustomContent tab and carries the navigate action
                    // plus the model in Data, which that action reads back on tap.
                    menuItems.Add(new MoreMenuItem(menuItem.DocumentTitle,
                                                   ImageSources.CustomContent,
                                                   "CustomContentDetailsPage",
                                                   menuItem.OrderID.GetValueOrDefault(),
                                                   new NavigationParameters().SetData(menuItem),
                                                   GetNavigateAction(),
                                                   false,
                                                   TabIdentifiers.CustomContent,
                                                   false) { Data = menuItem });
                }
            }
            return menuItems;
        }

        #region Commands
        /// <summary>
        ///  Navigation will only Allow if the Profile widget is available.
        /// </summary>
        public Command OnPropertyDetailsTapped =>
            new Command(async () =>
                await NavigationService.NavigateAsync("MyProfilePage"),
                    () => ConfigService.ConfigDetails.Profile.WidgetAvailable);


        /// <summary>
        /// Command for navigated to the selected page.
        /// </summary>
        public Command NavigateToSelectedPage =>
            new Command(async page => await NavigateToPage((MoreMenuItem)page));

        #endregion

        #region Bindable Properties
        /// <summary>
        /// Saved List of CustomContent
        /// </summary>
        private List<WSCCTDocumentsMobileAppListModel> CustomContentList
        {
            get => customContentList;
            set
            {
                // The comparison is by reference, so assigning another list with the same contents
                // still raises a change.
                if (customContentList == value)
                    return;

                customContentList = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Logo Image
        /// </summary>
        public string Logo
        {
            get => logo;
            set
            {
                // Ordinal comparison; setting the same text raises no change notification.
                if (string.Equals(logo, value, StringComparison.Ordinal))
                    return;

                logo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Your Name.
        /// </summary>
        public string Name
        {
            get => name;
            private set
            {
                // Set only while the profile loads in OnNavigatedTo, from first and last name
                // joined by a space.
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;

                name = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Address Location of your residence.
        /// </summary>
        public string Location
        {
            get => location;
            private set
            {
                // Built from street number and street address joined by a space.
                if (string.Equals(location, value, StringComparison.Ordinal))
                    return;

                location = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only show the MyProfile button when the Profile widget is available
        /// </summary>
        public bool ShouldShowMyProfileButton => ConfigService.ConfigDetails.Profile.WidgetAvailable;

        /// <summary>
        /// Whether the payment module is available.
        /// </summary>
        private bool IsPaymentModuleAvailable
        {
            get => isPaymentModuleAvailable;

            set
            {
                // Set from ConfigService during loading and then copied into the shared config
                // details.
                if (isPaymentModuleAvailable == value) return;
                isPaymentModuleAvailable = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Menu Items.
        /// </summary>
        public ObservableCollection<GroupedMenuItem> MenuItemsList
        {
            get => menuItemsList;
            set
            {
                // Reference comparison, so only a different collection instance (or null) notifies
                // the view.
                if (menuItemsList == value)
                    return;

                menuItemsList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The default tab id for this view.
        /// </summary>
        public TabIdentifiers TabId => TabParentTypes.Menu.ParentTab;
        #endregion
    }
}
