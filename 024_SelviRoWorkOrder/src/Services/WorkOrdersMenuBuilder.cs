/*
 * Adds a work orders entry to the main menu section when the work order config marks the widget as
 * available. With SSO enabled, the entry carries an action that opens the configured SSO URL in
 * the system-preferred browser; otherwise it is a plain entry that names the work orders page. In
 * both branches the label falls back to the localized default when the configured title is blank.
 */
using System.Collections.Generic;
using System.Linq;
using SelviRo.Config.Models;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.WorkOrder.Services
{
    public class WorkOrdersMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            // If no config comes back, or it is not a WorkOrderConfig, the pattern match fails and
            // no menu item is added.
            var configDetail = configDetails.GetConfigDetail(ConfigType.WorkOrder);
            if(configDetail is WorkOrderConfig workOrderDetails && workOrderDetails.WidgetAvailable)
            {
                if (workOrderDetails.WorkOrderSSOEnabled)
                {
                    // If no Main section exists, the null-conditional skips the Add and nothing
                    // happens. The title checked on workOrderDetails and the one shown from
                    // configDetail come from the same object.
                    mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Main)?
                        .Add(new MoreMenuItem(string.IsNullOrWhiteSpace(workOrderDetails.Title) ? StringResources.MenuItemWorkOrders : configDetail.Title, ImageSources.WorkOrder,
                            nameof(WorkOrder.Views.WorkOrdersPage),
                            0, new NavigationParameters(),
                            async menuItem =>
                            {
                                // The menu item still names the work orders page, but this action
                                // sends the user to the external SSO URL in a browser.
                                await Browser.OpenAsync(workOrderDetails.WorkOrderSSOURL, BrowserLaunchMode.SystemPreferred);
                            }, false, TabIdentifiers.WorkOrder));
                }
                else
                {
                    mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Main)?
                        .Add(new MoreMenuItem(string.IsNullOrWhiteSpace(workOrderDetails.Title) ? StringResources.MenuItemWorkOrders : configDetail.Title, ImageSources.WorkOrder,
                            nameof(WorkOrder.Views.WorkOrdersPage),
                            0, false, TabIdentifiers.WorkOrder));
                }
            }
        }
    }
}
