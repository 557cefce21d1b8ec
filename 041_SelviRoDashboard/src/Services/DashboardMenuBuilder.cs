/*
 * Adds the dashboard entry to the main menu section when the host builds its grouped menu.
 */
using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;

namespace SelviRo.Dashboard.Services
{
  public class DashboardMenuBuilder : MenuBuilderBase
  {
    public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
    {
      // If no group has SectionId Main, FirstOrDefault returns null and the null-conditional call
      // skips Add, so no item is added and no error is raised.
      mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Main)?.Add(new(StringResources.MenuItemDashboard, ImageSources.Dashboard, "DashboardPage"));
    }
  }
}
