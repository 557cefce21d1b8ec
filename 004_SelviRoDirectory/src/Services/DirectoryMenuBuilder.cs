/*
 * Adds a Directory entry to the Shared section of the main menu when configuration turns the
 * directory widget on. It reads the Directory config detail, and it adds nothing if that detail is
 * missing, the widget is unavailable, or no Shared section exists. The entry uses the configured
 * title when it has non-blank text and the localized default otherwise, and it points at the page
 * key "DirectoryPage" under the More tab.
 */
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;
using System.Collections.Generic;
using System.Linq;

namespace SelviRo.Directory.Services
{
    public class DirectoryMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var directoryMenuItem = configDetails.GetConfigDetail(ConfigType.Directory);
            if (directoryMenuItem != null && directoryMenuItem.WidgetAvailable)
            {
                var menuList = mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Shared);
                menuList?.Add(new MoreMenuItem(!string.IsNullOrWhiteSpace(directoryMenuItem.Title) ? directoryMenuItem.Title : StringResources.MenuItemDirectory, ImageSources.Directory, "DirectoryPage", (int)HomePageTabs.More));
            }
        }
    }
}
