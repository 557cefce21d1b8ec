/*
 * Prepares the app after a sign-in or an account switch. InitializeUser points franchise builds at
 * the user's API address, stores the user, loads the configuration and subscribes the device for
 * push messages when the message center is on. It then rebuilds the side menu. BuildMenuItems lets
 * each resolved menu builder fill five fixed sections from the loaded configuration, drops some
 * empty sections, sorts each section's items and publishes the result to AppCache.MenuItems. The
 * configuration must be initialized before the menu is built, and the order of awaits in
 * InitializeUser ensures this.
 */
using System;
using System.Collections.ObjectModel;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using Unity;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.Config.Services;
using SelviRo.Config.Models;

namespace SelviRo.Common.Services
{
    public class AccountHelper : IAccountHelper
    {
        private readonly IConfigService _configService;

        private readonly Core.Services.HttpClients.IHttpClient _httpClient;

        private readonly ExceptionLogService _exceptionLogService;

        private readonly UserDataService _userDataService;

        public AccountHelper(
            IConfigService configService,
            Core.Services.HttpClients.IHttpClient httpClient,
            ExceptionLogService exceptionLogService,
            UserDataService userDataService)
        {
            _configService = configService;
            _httpClient = httpClient;
            _exceptionLogService = exceptionLogService;
            _userDataService = userDataService;
        }

        public async Task InitializeUser(UserDto userDto)
        {
            if (AppConfig.IsFranchise)
            {
                // Only a non-blank URL replaces BaseApiUrl, so a franchise user without one keeps
                // the current base address.
                if (!string.IsNullOrWhiteSpace(userDto?.Url))
                {
                    AppConfig.BaseApiUrl = userDto.Url;
                }
            }

            _userDataService.SetUser(userDto?.ToModel());

            User user = _userDataService.GetUser();
            await _configService.InitializeConfigDetails();

            if (_configService.ConfigDetails.MessageCenter.WidgetAvailable)
            {
                string deviceToken = Core.Services.AppCache.DeviceToken;
                if (!string.IsNullOrWhiteSpace(deviceToken))
                {
                    string message = await _configService.SubscribeToPushNotifications(user, deviceToken);
                    // A non-empty message means the subscription failed; it is logged as an
                    // exception but not thrown, so InitializeUser still goes on to build the menu.
                    if (!string.IsNullOrEmpty(message))
                    {
                        await _exceptionLogService.PostException(new Exception("Push Notification Subscribe Failed - " + message), "AccountService.Login");
                    }
                }
            }

            // need Menu Items to be built the first time the menu is shown and can display the proper association name
            Core.Services.AppCache.MenuItems = null;
            await BuildMenuItems();
        }

        /// <summary>
        /// This method builds the menu items based on which ones are available in the config.
        /// </summary>
        private async Task BuildMenuItems()
        {
            IUnityContainer container = SelviRo.Core.Services.AppCache.AppContainer;
            // Menu building resolves its services from the global container rather than the
            // injected fields, and stops with an exception when no IConfigService is registered.
            if (!container.IsRegistered<IConfigService>())
            {
                throw new Exception("No IConfigService is registered.");
            }

            var menuBuilders = container.ResolveAll<IMenuBuilder>().ToList();
            IConfigService configService = container.Resolve<IConfigService>();
            // MyAssociation gets no title here; it receives the association name further down when
            // verification data is cached.
            var groupedMoreMenus = new System.Collections.Generic.List<GroupedMenuItem>
            {
                new GroupedMenuItem { SectionId = MenuSection.MyAssociation },
                new GroupedMenuItem { SectionTitle = SelviRo.Core.Localization.StringResources.MenuGroupMyInformation, SectionId = MenuSection.MyInformation },
                new GroupedMenuItem { SectionTitle = SelviRo.Core.Localization.StringResources.MenuGroupBoardOverview, SectionId = MenuSection.BoardOverview },
                new GroupedMenuItem { SectionTitle = SelviRo.Core.Localization.StringResources.MenuGroupAdditionalInfo, SectionId = MenuSection.AdditionalInfo },
                new GroupedMenuItem { SectionTitle = SelviRo.Core.Localization.StringResources.MenuGroupSignOff, SectionId = MenuSection.SignOff }
            };

            foreach (IMenuBuilder builder in menuBuilders)
            {
                builder.Build(groupedMoreMenus, configService.ConfigDetails);
            }

            // Only these three sections are removed when empty, while AdditionalInfo and SignOff
            // always stay. For example, if no builder adds to MyAssociation or BoardOverview, the
            // menu shows MyInformation, AdditionalInfo and SignOff.
            if (groupedMoreMenus.FirstOrDefault(item => item.SectionId == MenuSection.MyAssociation)?.Count == 0)
            {
                groupedMoreMenus.Remove(groupedMoreMenus.FirstOrDefault(item => item.SectionId == MenuSection.MyAssociation));
            }

            if (groupedMoreMenus.FirstOrDefault(item => item.SectionId == MenuSection.MyInformation)?.Count == 0)
            {
                groupedMoreMenus.Remove(groupedMoreMenus.FirstOrDefault(item => item.SectionId == MenuSection.MyInformation));
            }

            if (groupedMoreMenus.FirstOrDefault(item => item.SectionId == MenuSection.BoardOverview)?.Count == 0)
            {
                groupedMoreMenus.Remove(groupedMoreMenus.FirstOrDefault(item => item.SectionId == MenuSection.BoardOverview));
            }

            ObservableCollection<GroupedMenuItem> menuList = new ObservableCollection<GroupedMenuItem>();
            foreach (GroupedMenuItem group in groupedMoreMenus)
            {
                // Each section is copied into a new group whose items are added in sorted order,
                // so the order in which builders added items does not matter; List.Sort with the
                // default comparer needs MoreMenuItem to be comparable.
                var groupedItem = new GroupedMenuItem { SectionTitle = group.SectionTitle, SectionId = group.SectionId };
                var items = group.ToList();
                items.Sort();
                foreach (MoreMenuItem item in items)
                {
                    groupedItem.Add(item);
                }

                menuList.Add(groupedItem);
            }
            if (Core.Services.AppCache.CurrentUserVerificationDTO != null && menuList.Any())
            {
                var associationSection = menuList.FirstOrDefault(item => item.SectionId == MenuSection.MyAssociation);
                if (associationSection != null)
                {
                    associationSection.SectionTitle = AppCache.CurrentUserVerificationDTO.AssociationName;
                }
            }
            // The list is assigned only once it is complete, so readers of AppCache.MenuItems do
            // not see a half-built menu.
            Core.Services.AppCache.MenuItems = menuList;
        }
    }
}
