/*
 * Adds a News entry to the More section of the main menu, but only when the broadcast messages
 * configuration exists and marks its widget as available.
 */
using System.Collections.Generic;
using System.Linq;

using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;

namespace SelviRo.News.Services
{
    public class NewsMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            // The type pattern also fails when GetConfigDetail returns null, so no entry is added.
            if (configDetails.GetConfigDetail(ConfigType.BroadcastMessages) is IConfigDetail newsDetail && newsDetail.WidgetAvailable)
            {
                // If no group has SectionId More, the null-conditional skips the add silently; a
                // null, empty or whitespace title falls back to the localized default name.
                mainMenuItems
                    .FirstOrDefault(item => item.SectionId == MenuSection.More)?
                    .Add(new MoreMenuItem(
                        string.IsNullOrWhiteSpace(newsDetail.Title) ? StringResources.MenuItemNews : newsDetail.Title, 
                        ImageSources.News, 
                        "NewsPage", 7, false, TabIdentifiers.More, false));
            }
        }
    }
}
