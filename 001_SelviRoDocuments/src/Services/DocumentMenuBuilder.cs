/*
 * Adds a Documents entry to the main menu section, but only when a Documents configuration exists
 * and its widget is available. Otherwise the menu list is left unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;

namespace SelviRo.Documents.Services
{
    public class DocumentMenuBuilder : MenuBuilderBase
    {
        public override void Build(
            IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var config = configDetails.GetConfigDetail(ConfigType.Documents);
            if (config != null && config.WidgetAvailable)
                {
                    // If no group has the Main section id, the null-conditional call skips the
                    // add. A blank configured title falls back to the localized default label.
                    mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Main)
                        ?.Add(new MoreMenuItem(!string.IsNullOrWhiteSpace(config.Title)
                            ? config.Title : StringResources.MenuItemDocuments,
                            ImageSources.Documents,
                            "DocumentsPage",
                            3,
                            true,
                            TabIdentifiers.Documents,
                            false));
                }
        }
    }
}
