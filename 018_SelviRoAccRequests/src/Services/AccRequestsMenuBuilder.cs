/*
 * Adds an ACC requests entry to the More section of the main menu. This happens only when the
 * ACCRequest config exists and its widget is available.
 */
using SelviRo.Core.Localization;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;
using System.Collections.Generic;
using System.Linq;

namespace SelviRo.AccRequests.Services
{
    public class AccRequestsMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var config = configDetails.GetConfigDetail(ConfigType.ACCRequest);
            if (config != null && config.WidgetAvailable)
            {
                // If no More section is present, the null-conditional call adds nothing and no
                // error is raised.
                var moreMenu = mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.More);

                // A null, empty or whitespace config title falls back to the localized default
                // label. The entry opens AccRequestsPage.
                moreMenu?.Add(new MoreMenuItem(!string.IsNullOrWhiteSpace(config.Title) ? config.Title : StringResources.MenuItemACCRequests, ImageSources.AccReview, nameof(Views.AccRequestsPage)));
            }
        }
    }
}
