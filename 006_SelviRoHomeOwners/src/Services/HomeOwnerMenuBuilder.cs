/*
 * Adds a home-owners entry to the main menu's shared section, but only when the configuration
 * enables it.
 */
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons.Sources;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;
using System.Collections.Generic;
using System.Linq;

namespace SelviRo.HomeOwners.Services
{
    public class HomeOwnerMenuBuilder : MenuBuilderBase
    {
        /// <summary>
        /// Adds the home-owner list entry only when its config exists and the widget is available.
        /// </summary>
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var homeOwnerMenuItem = configDetails.GetConfigDetail(ConfigType.HomeOwnerList);
            if (homeOwnerMenuItem != null && homeOwnerMenuItem.WidgetAvailable)
            {
                // If there is no Shared section, the entry is silently dropped.
                var menuList = mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Shared);
                // A blank config title falls back to "Home Owners". The entry names HomeOwnersPage
                // and passes the More tab's value, 4.
                menuList?.Add(new MoreMenuItem(!string.IsNullOrWhiteSpace(homeOwnerMenuItem.Title) ? homeOwnerMenuItem.Title : "Home Owners", new HomeOwnersImageSource(), "HomeOwnersPage", (int)HomePageTabs.More));
            }
        }
    }
}
