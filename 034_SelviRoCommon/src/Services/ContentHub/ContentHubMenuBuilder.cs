/*
 * Adds a Content Hub item to the menu sidebar when the ContentHub configuration has its widget
 * available; tapping the item opens the configured URL in the system-preferred browser.
 */
using SelviRo.Config.Models;
using SelviRo.Core;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace SelviRo.Common.Services.ContentHub
{
    public class ContentHubMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            // A null configDetails, or a detail that is not a ContentHubConfig, skips the item
            // without error.
            if (configDetails?.GetConfigDetail(ConfigType.ContentHub) is ContentHubConfig config)
            {
                if (config != null && config.WidgetAvailable)
                {
                    mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Sidebar)?.Add(new MoreMenuItem(
                        StringResources.MenuItemContentHub,
                        ImageSources.ContentHub,
                        async item =>
                        {
                            // config is captured by the lambda, so Url is read when the item is
                            // tapped, not when the menu is built.
                            await Browser.OpenAsync(config.Url, BrowserLaunchMode.SystemPreferred);
                        }));
                }
            }
        }
    }
}
