/*
 * Adds a HOAst entry to the Tools section of the main menu, but only when the HoastVoting config
 * detail exists and reports its widget as available; in every other case the menu list is left
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;

namespace SelviRo.HOAst.Services
{
    public class HOAstMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var hoastConfigDetail = configDetails.GetConfigDetail(ConfigType.HoastVoting);
            if (hoastConfigDetail != null && hoastConfigDetail.WidgetAvailable)
            {
                var moreMenu = mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Tools);
                // A null, empty or whitespace title falls back to "HOAst"; if no section has the
                // Tools id, moreMenu is null and nothing is added.
                moreMenu?.Add(new MoreMenuItem(string.IsNullOrWhiteSpace(hoastConfigDetail.Title) ? "HOAst" : hoastConfigDetail.Title,
                    ImageSources.HOAst, "HOAstPage", 1, false,
                    TabIdentifiers.HOAstPage, false));
            }
        }
    }
}
