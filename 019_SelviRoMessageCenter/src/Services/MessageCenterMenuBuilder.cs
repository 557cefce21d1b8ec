using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;

namespace SelviRo.MessageCenter.Services
{
    public class MessageCenterMenuBuilder : MenuBuilderBase
    {
        /// <summary>
        /// Adds the message center entry only when its config exists and the widget is available.
        /// A blank configured title falls back to the localized page name.
        /// </summary>
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var config = configDetails.GetConfigDetail(ConfigType.MessageCenter);
            if (config != null && config.WidgetAvailable)
            {
                mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.More)?
                    .Add(new MoreMenuItem(
                        string.IsNullOrWhiteSpace(config.Title) ? StringResources.MessageCenterPage : config.Title,
                        ImageSources.MessageCenter,
                        "MessageCenterPage", 6, false, TabIdentifiers.More, false));
            }
        }
    }
}
