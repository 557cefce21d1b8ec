/*
 * Adds an AI bot entry to the tab-based menu section when the AIBotWidget config is present and
 * marked available. If the config is missing or unavailable, the menu is left unchanged.
 */
using System.Linq;
using System.Collections.Generic;

using Xamarin.Forms;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Services;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Icons;

namespace SelviRo.AIBot.Services
{
    public class AIBotMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var obj = configDetails.GetConfigDetail(ConfigType.AIBotWidget);
            if (obj != null && obj.WidgetAvailable)
            {
                // If no TabBasedSection group exists, the null-conditional skips the add without
                // an error.
                mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.TabBasedSection)?.Add(new MoreMenuItem(obj.Title, ImageSources.AIBot, "AIBotPage", 0, false, TabIdentifiers.AIBotMenu, false));
            }
        }
    }
}
