/*
 * Adds a Payments entry to the Account section of the main menu when the online payment config
 * exists and its widget is available.
 */
using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;

namespace SelviRo.Payments.Services
{
    public class PaymentsMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var paymentsConfig = configDetails.GetConfigDetail(ConfigType.MakeOnlinePayment);
            if (paymentsConfig != null && paymentsConfig.WidgetAvailable)
            {
                // If no Account section exists, the ?. skips the Add without error; a blank config
                // title falls back to the default localized label, and the item is given order 0.
                mainMenuItems
                .FirstOrDefault(item => item.SectionId == MenuSection.Account)?
                .Add(new MoreMenuItem(string.IsNullOrWhiteSpace(paymentsConfig.Title) ? StringResources.MenuItemPayments : paymentsConfig.Title,
                        ImageSources.Payments,
                        nameof(Views.PaymentsPage),
                        order: 0));
            }
        }
    }
}
